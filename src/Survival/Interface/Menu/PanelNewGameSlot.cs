/*
 * Save slot in the new game list: empty slots stay clickable, and a click passes the slot id to
 * PanelNewGame.
 */
using UnityEngine;
using UnityEngine.UI;
using Survival.Interface.Game;

namespace Survival.Interface.Menu
{
    public class PanelNewGameSlot : PanelMenuSlot
    {
        public PanelNewGame panelNewGame;

        public override void HideSlot()
        {
            base.HideSlot();

            // Unlike load slots, empty slots keep their button on, since a new game can go there.
            SetBtn(true);
        }

        public override void ClickSlot()
        {
            if (panelNewGame != null)
            {
                panelNewGame.NewGame(id);
            }
        }
    }
}
