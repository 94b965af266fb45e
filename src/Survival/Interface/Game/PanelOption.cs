/*
 * Option panel that hides itself when Close is called.
 */
using UnityEngine;

namespace Survival.Interface.Game
{
    public class PanelOption : MonoBehaviour
    {
        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
