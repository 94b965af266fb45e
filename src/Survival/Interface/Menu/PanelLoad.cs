/*
 * Shows or hides the load panel by turning its GameObject on or off.
 */
using UnityEngine;

namespace Survival.Interface.Menu
{
    public class PanelLoad : MonoBehaviour 
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
