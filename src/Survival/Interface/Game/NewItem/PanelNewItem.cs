/*
 * Short-lived popups for item count changes, item deletions and gold changes, shown while the
 * panel is enabled. Each event takes a slot from a pool: the first inactive slot is reused, or the
 * template is cloned under the same parent. Slots raise and lower showingItem themselves in their
 * Show and Hide, and new events are ignored while MAX_ITEM popups are already on screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Survival.Interface.Game.NewItem
{
    public class PanelNewItem : MonoBehaviour 
    {
        /// <summary>
        /// Upper limit on popups visible at once; further events in that time show nothing.
        /// </summary>
        const byte MAX_ITEM = 5;

        public GameObject template;

        /// <summary> Отображается элементов </summary>
        public byte showingItem;

        /// <summary> Доступные кадры </summary>
        private List<PanelNewItemSlotTemplate> poolList = new List<PanelNewItemSlotTemplate>();

        void OnEnable()
        {
            // Listeners are only attached while the panel is enabled; OnDisable removes the same
            // three.
            Events.instance.AddListener<EventUpdateBalance>(UpdateBalanceListener);
            Events.instance.AddListener<EventItemUpdateCount>(ActionItemUpdateCount);
            Events.instance.AddListener<EventItemDelete>(ActionItemDelete);
        }

        void OnDisable()
        {
            Events.instance.RemoveListener<EventUpdateBalance>(UpdateBalanceListener);
            Events.instance.RemoveListener<EventItemUpdateCount>(ActionItemUpdateCount);
            Events.instance.RemoveListener<EventItemDelete>(ActionItemDelete);
        }

        void ActionItemUpdateCount(EventItemUpdateCount arg)
        {
            if (showingItem >= MAX_ITEM) return;

            PanelNewItemSlotTemplate item = GetTemplate();
            item.SetUpdateCount(arg.item, arg.delta);
        }

        void ActionItemDelete(EventItemDelete arg)
        {
            if (showingItem >= MAX_ITEM) return;

            PanelNewItemSlotTemplate item = GetTemplate();
            item.SetDelete(arg.item);
        }

        void UpdateBalanceListener(EventUpdateBalance arg)
        {
            // The purchase sound plays for every balance change, even when the popup is dropped
            // because the limit is reached.
            PlayerSound.BuyItem();
            if (showingItem >= MAX_ITEM) return;

            PanelNewItemSlotTemplate item = GetTemplate();
            // The slot shows the negated delta: a delta of 50 is displayed as -50.
            item.SetGold(arg.delta);
        }

        PanelNewItemSlotTemplate GetTemplate()
        {
            // A slot counts as free when its GameObject is inactive, which happens after its Hide
            // runs.
            foreach (PanelNewItemSlotTemplate item in poolList)
            {
                if (!item.gameObject.activeSelf)
                    return item;
            }

            GameObject obj = Instantiate(template);
            // The clone takes the template's parent and local scale, so it sits in the same layout
            // as the template.
            obj.transform.SetParent(template.transform.parent);
            obj.transform.localScale = template.transform.localScale;

            PanelNewItemSlotTemplate pnst = obj.GetComponent<PanelNewItemSlotTemplate>();
            poolList.Add(pnst);
            return pnst;
        }
    }
}
