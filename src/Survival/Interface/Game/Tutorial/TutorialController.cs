using UnityEngine;

namespace Survival.Interface.Game.Tutorial
{
    public class TutorialController : MonoBehaviour
    {
        public GameObject[] steps;

        /// <summary> Back to the first step: only step 0 shows. </summary>
        public void ResetStep()
        {
            for (int i = 0; i < steps.Length; i++)
            {
                steps[i].SetActive(i == 0);
            }
        }
    }
}
