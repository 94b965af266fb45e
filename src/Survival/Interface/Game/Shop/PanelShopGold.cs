/*
 * Shows the player's gold as text, and only when UpdateContent is called after a change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Shop
{
    public class PanelShopGold : MonoBehaviour
    {
        public Text textGold;

        public void UpdateContent()
        {
            textGold.text = MyPlayer.instance.balance.golds.ToString();
        }
    }
}
