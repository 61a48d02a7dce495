using UnityEngine;

/// <summary>
/// Maps the Escape key, which Unity raises for the Android back button, to one action per press;
/// checks run in priority order and each returns.
/// </summary>
public class AndroidBackButton : MonoBehaviour {

    private MenuController mc;

    // Use this for initialization
    void Start() {
        mc = Game.GetMenuController();
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Debug.Log("Android back key (escape)");

            // end day on end day popup
            if (mc.GetPopup()!=null && mc.GetPopup().type == PopupType.DayEnd) {
                // The day-end popup has no way back, so the back key ends the day instead.
                Debug.Log("end day by back button (we cannot go back!)");
                Game.GetDayCycle().EndDay();
                return;
            }

            // close externa minigame
            if (MinigameManager.GetActiveGame() != null) {
                Debug.Log("close minigame by back button");
                MinigameManager.StopGame();
                return;
            }

            // a popup is open (inside the game or on the mainmenu)
            if (mc.GetPopup() != null) {
                // On the main menu a popup is never only closed: either the app quits or the main
                // menu popup replaces it.
                if (mc.isIngame == false) {

                    // quit on mainmenu popup
                    if (mc.GetPopup().type == PopupType.MainMenu) {
                        Debug.Log("quit app by back button");
                        Application.Quit();
                        return;
                    }

                    // reopen mainmenu popup
                    Debug.Log("close popup in menu and open the mainmenu popup again");
                    MenuController.ClosePopup();
                    mc.ShowPopup(PopupType.MainMenu, PopupBehavior.SkipIfAlreadyPresent);
                    return;
                }

                // close eventdialog (another trigger for eventdialog triggers continue button!)
                if (mc.GetPopup().type == PopupType.QuestDialog) {
                    // The tutorial's continue handler is used instead of ClosePopup, so the quest
                    // moves on as with the continue button.
                    Game.GetTutorial().OnContinue(new EventInfo());
                    return;
                }

                // close other popups in game
                Debug.Log("close popup by back button");
                MenuController.ClosePopup();
                return;
            }

            // skip box fade
            if (CameraControl.GetInstance().nextTarget != null) {
                Debug.Log("skipping camera fade by back button");
                CameraControl.GetInstance().SkipFade();
                return;
            }

            // swipe away animal from opened box
            bool isSwiping = SwipeButtons.DoSwipe(FingerGestures.SwipeDirection.Up);
            // A true result counts as handled and ends this press.
            if (isSwiping) {
                Debug.Log("swipe away from box by back button");
                return;
            }

            // back to menu (no popup and inside the game!)
            if (mc.isIngame == true) {
                // Reached only with no popup, minigame, camera fade or swipe pending.
                Debug.Log("back to menu by back button");
                mc.GoHome();
                return;
            }
        }
        if(Input.GetKeyDown(KeyCode.Menu)) {
        }
    }
}
