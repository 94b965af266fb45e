/*
 * Base menu save slot. On every enable it reads the save time for its id: a non-empty string
 * counts as a save and fills the row with time and screenshot, and an empty one shows the "not
 * available" text. Subclasses decide whether empty slots stay clickable and what a click does.
 */
using UnityEngine;
using UnityEngine.UI;
using Survival.Interface.Game;

namespace Survival.Interface.Menu
{
    public class PanelMenuSlot : MonoBehaviour
    {
        public int id;

        public GameObject panelLine;
        public Image iconSave;
        public Text textSaveTime;
        public Text textNotEnable;

        private string timeSave;
        private Button _thisBtn;

        private void OnEnable()
        {
            timeSave = SaveLoad.GetSaveTimeSlot(id);

            // The save time string is the only check for whether the slot holds a save.
            if (timeSave != string.Empty)
            {
                SetSlot();
            }
            else
            {
                HideSlot();
            }
        }

        public virtual void SetSlot()
        {
            SetBtn(true);
            SetLine(true);

            textNotEnable.enabled = false;

            textSaveTime.enabled = true;
            textSaveTime.text = timeSave;

            SetSprite(SaveLoad.LoadScreanShot(id));
        }

        public virtual void HideSlot()
        {
            SetLine(false);

            textNotEnable.enabled = true;
            textSaveTime.enabled = false;

            iconSave.enabled = false;
        }

        public virtual void SetSprite(Sprite sp)
        {
            // A missing screenshot just hides the icon and keeps the previous sprite.
            iconSave.enabled = sp != null;

            if (sp != null)
            {
                iconSave.sprite = sp;
            }
        }

        public virtual void SetBtn(bool value)
        {
            // The Button is looked up once and cached; a slot without a Button ignores SetBtn.
            if (_thisBtn == null)
            {
                _thisBtn = GetComponent<Button>();
            }

            if (_thisBtn != null)
            {
                _thisBtn.interactable = value;
            }
        }

        public virtual void SetLine(bool value)
        {
            if (panelLine != null)
            {
                panelLine.SetActive(value);
            }
        }

        /// <summary>
        /// Does nothing here; load and new-game slots override it.
        /// </summary>
        public virtual void ClickSlot()
        {
        }
    }
}
