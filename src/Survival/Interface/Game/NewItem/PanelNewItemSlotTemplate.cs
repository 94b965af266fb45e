/*
 * One popup row for PanelNewItem. The Set methods fill the icon, count and delete mark, then call
 * Show. Show adds one to the panel's showingItem, moves the row to the top of the list and plays
 * "Show". After 1 second it plays "Hide", and at SHOW_TIME it deactivates the row and subtracts
 * one, which frees it for reuse.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.NewItem
{
    public class PanelNewItemSlotTemplate : SlotTemplate
    {
        const float SHOW_TIME = 2f;

        /// <summary>
        /// Its showingItem counter is changed here on every Show and Hide.
        /// </summary>
        public PanelNewItem panelNewItem;

        /** параметры отображения */
        public Animator anim;
        public GameObject imgDelete;

        public void SetUpdateCount(PlayerItemsTemplate item, int delta)
        {
            // Rows without item info are not shown, and showingItem stays unchanged.
            if (item == null || item.itemInfo == null) return;

            SetSprite(item.itemInfo.GetIcon());
            SetCount(delta);
            imgDelete.SetActive(false);
            Show();
        }

        public void SetDelete(PlayerItemsTemplate item)
        {
            if (item == null || item.itemInfo == null) return;

            SetSprite(item.itemInfo.GetIcon());
            SetCount(false);
            imgDelete.SetActive(true);
            Show();
        }

        public void SetGold(int delta)
        {
            // Gold popups use the coin sprite loaded by path instead of an item icon.
            SetSprite(MyLoad.sprite("UI/Shop/coin"));
            SetCount(-delta);
            imgDelete.SetActive(false);
            Show();
        }

        public override void Show()
        {
            panelNewItem.showingItem++;

            // The newest popup becomes the first child, so it appears above older ones.
            transform.SetAsFirstSibling();
            gameObject.SetActive(true);
            anim.Play("Show");
            // Hide and HideInvoke are called by name through Invoke; renaming either stops the
            // timer call.
            Invoke("Hide", SHOW_TIME);
            Invoke("HideInvoke", 1f);
        }

        void HideInvoke()
        {
            anim.Play("Hide");
        }

        public override void Hide()
        {
            panelNewItem.showingItem--;

            gameObject.SetActive(false);
        }
    }
}
