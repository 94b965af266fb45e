/*
 * Notice shown after resurrection, unless the player earlier closed it with the "don't show"
 * toggle checked; that choice is saved in PlayerPrefs on every Hide.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.AfterResurrect
{
    public class PanelAfterResurrect : MonoBehaviour 
    {
        public Toggle toggleNotShow;

        public void Show()
        {
            if (!PlayerPrefsX.GetBool("NotShowPanelAfterResurrect", false))
            {
                gameObject.SetActive(true);
            }
        }

        public void Hide()
        {
            // The toggle's state is saved each time the panel closes, so unchecking it later makes
            // the notice appear again.
            PlayerPrefsX.SetBool("NotShowPanelAfterResurrect", toggleNotShow.isOn);
            gameObject.SetActive(false);
        }
    }
}
