/*
 * Main menu shown over the game world. Show sets up buttons by whether a current save slot exists
 * and loads that save behind the menu. It also closes the sub-panels, switches to third person and
 * places the camera at its start pose. StartGame tweens the camera to its end pose over time
 * seconds. When the rotation tween finishes, StartGameComplete gives control back to the player
 * and turns on the main panel and tutorial. NewGame and Load choose the slot and then both go
 * through StartGame.
 */
using UnityEngine;
using DG.Tweening;
using Survival.Interface.Game.Tutorial;
using Survival.Interface.Game;
using UnityEngine.UI;
using RootMotion;

namespace Survival.Interface.Menu
{
    public class PanelMenu : MonoBehaviour 
    {
        public SaveManager saveManager;
        public PanelOption panelOption;
        public PanelNewGame panelNewGame;
        public PanelLoad panelLoad;

        public GameObject btnContinue;
        public Button btnLoad;
        public Button btnOtherApp;

        public CameraController cameraCtrl;
        public GameObject cameraPivot;
        public GameObject cameraMain;
        public GameObject panelMain;

        public Vector3 cameraStartRotation;
        public Vector3 cameraEndRotation;

        public Vector3 cameraStartPos;
        public Vector3 cameraEndPos;

        public float time;

        public TutorialController TutorialController;

        public void Show()
        {
            gameObject.SetActive(true);

            // -1 means no current slot, so load and continue are turned off and no save is loaded.
            if (SaveLoad.GetCurrentSlot() != -1)
            {
                btnLoad.interactable = true;
                btnContinue.SetActive(true);

                // The current slot's game is loaded as soon as the menu opens, which is why Load
                // skips reloading that same slot.
                saveManager.LoadGame();
            }
            else
            {
                btnLoad.interactable = false;
                btnContinue.SetActive(false);
            }


            btnOtherApp.interactable = OtherAppManager.instance.enable;

            panelMain.SetActive(false);

            panelOption.Close();
            panelNewGame.Hide();
            panelLoad.Hide();

            saveManager.SetThirdPerson();

            // inMenu stays true from here until StartGameComplete runs.
            MyPlayer.instance.inMenu = true;

            cameraCtrl.x = 180;
            cameraCtrl.y = 0;

            cameraPivot.transform.localRotation = Quaternion.Euler(cameraStartRotation);
            cameraMain.transform.localPosition = cameraStartPos;
            cameraMain.transform.localRotation = Quaternion.identity;
        }

        void Start()
        {
            Show();
        }

        public void StartGame()
        {
            // Callers that need a different tutorial state have to set it after this call, because
            // this assignment runs inside NewGame and Load.
            MyPlayer.instance.tutorial.tutorialQuest = true;

            gameObject.SetActive(false);

            cameraMain.transform.DOLocalMove(cameraEndPos, time);

            // Only the rotation tween calls StartGameComplete; both tweens use the same duration,
            // so both finish together.
            cameraPivot.transform.DOLocalRotate(cameraEndRotation, time, RotateMode.Fast).OnComplete(StartGameComplete);
        }

        private void StartGameComplete()
        {
            // The camera controller is told about the camera's final pose before player control
            // returns.
            cameraCtrl.UpdateValue();

            MyPlayer.instance.inMenu = false;

            panelMain.SetActive(true);

            TutorialController.gameObject.SetActive(true);

            saveManager.SetPlayerCamera();
        }

        public void NewGame(int i)
        {
            // The slot has to be set before saveManager.NewGame runs.
            SaveLoad.SetCurrentSlot(i);

            saveManager.NewGame();
            StartGame();
        }

        public void Load(int i)
        {
            int curSlot = SaveLoad.GetCurrentSlot();

            // Picking the slot already loaded in Show does not reload it, so the menu goes
            // straight to StartGame.
            if (curSlot != i)
            {
                SaveLoad.SetCurrentSlot(i);
                saveManager.LoadGame();
            }

            StartGame();
        }
    }
}
