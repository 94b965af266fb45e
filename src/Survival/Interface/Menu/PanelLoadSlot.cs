/*
 * Menu save slot that loads its game when clicked; empty slots also get their button disabled so
 * they cannot be picked.
 */
using Survival.Interface.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Menu
{
    public class PanelLoadSlot : PanelMenuSlot
    {
        public PanelMenu panelMenu;

        public override void HideSlot()
        {
            base.HideSlot();

            SetBtn(false);
        }

        public override void ClickSlot()
        {
            panelMenu.Load(id);
        }
    }
}
