/*
 * Slot showing an icon and a count. Setting a count also shows it, SetCount(false) hides it again,
 * and Show and Hide switch the whole slot. Show and Hide are virtual so subclasses can override
 * them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game
{
    /// <summary> A slot that shows an icon and a count. </summary>
    public class SlotTemplate : MonoBehaviour
    {
        public Image icon;
        public Text count;

        public void SetSprite(Sprite sp)
        {
            icon.sprite = sp;
        }

        public void SetCount(int value)
        {
            count.text = value.ToString();
            SetCount(true);
        }

        public void SetCount(bool value)
        {
            count.gameObject.SetActive(value);
        }

        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
