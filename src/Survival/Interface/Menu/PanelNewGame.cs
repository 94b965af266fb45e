/*
 * New game flow for a chosen slot. NewGame remembers the slot and resets the offer timer. A free
 * slot opens the difficulty window straight away, and a used slot first shows the overwrite
 * confirmation. Picking a difficulty opens the tutorial prompt, and either answer starts the game
 * through panelMenu.NewGame and then applies the chosen difficulty and tutorial flag.
 */
using Survival.Interface.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Menu
{
    public class PanelNewGame : MonoBehaviour 
    {
        public PanelMenu panelMenu;
        public GameObject panelAccept;
        public GameObject TutorialWindow;
        public GameObject DiffWindow;
        private Difficult difficult;


        /// <summary>
        /// -1 until a slot is chosen through NewGame.
        /// </summary>
        private int selectId = -1;

        public void Show()
        {
            gameObject.SetActive(true);
            HidePanelAccept();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void TutorialShow()
        {
            TutorialWindow.SetActive(true);
        }

        public void TutorialHide()
        {
            TutorialWindow.SetActive(false);
        }

        public void DiffWindowShow()
        {
            DiffWindow.SetActive(true);
        }

        public void DiffWindowHide()
        {
            DiffWindow.SetActive(false);
        }

        public void YesTutorial()
        {
            // The difficulty and tutorial flag are set after NewGame, so they overwrite the values
            // set while the new game starts.
            panelMenu.NewGame(selectId);
            MyPlayer.instance.difficult.difficult = difficult;
            panelMenu.TutorialController.ResetStep();

            // Set after panelMenu.NewGame, which sets tutorialQuest to true through StartGame, so
            // this false is what remains.
            MyPlayer.instance.tutorial.tutorialQuest = false;

            TutorialHide();
        }

        public void NoTutorial()
        {
            panelMenu.NewGame(selectId);
            MyPlayer.instance.difficult.difficult = difficult;

            MyPlayer.instance.tutorial.tutorialQuest = true;

            TutorialHide();
        }

        public void SetDifficultEasy(int dif)
        {   
            // The int from the UI is cast straight to Difficult and only stored; it reaches the
            // player when a tutorial answer is chosen.
            difficult = (Difficult)dif;
            Debug.Log(MyPlayer.instance.difficult.difficult);
            DiffWindowHide();
            TutorialShow();
        }

        public void NewGame(int id)
        {
            selectId = id;
            // Resetting offerTime to 0 lets the purchase offer's FirstShow appear again in the new
            // game.
            MyGameManager.offerTime = 0;

            // An empty save time means the slot is free and needs no overwrite confirmation.
            if (SaveLoad.GetSaveTimeSlot(selectId) == string.Empty)
            {
                CreateNewGame();
            }
            else
            {
                ShowPanelAccept();
            }
        }

        public void CreateNewGame()
        {
           DiffWindowShow();
        }

        public void ShowPanelAccept()
        {
            panelAccept.SetActive(true);
        }

        public void HidePanelAccept()
        {
            panelAccept.SetActive(false);
        }
    }
}
