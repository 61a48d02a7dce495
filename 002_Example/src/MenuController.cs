/*
 * Owns the single open popup and switches the UI between main menu and in-game modes. A static
 * instance set in the constructor lets ClosePopup be static. Popups are loaded by type from
 * Resources and instantiated under uiPopups, and their flags drive day-cycle pausing and hiding of
 * the in-game UI; closing reverses these and re-enables world text rendering. Button events arrive
 * through OnUpdateMenu, dispatched by the caller's name, and popup close events can wait for the
 * hide animations before destroying the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuController : MonoBehaviour {

    public FixedCamera menuCamera;
    public GameObject uiMenu;
    public GameObject uiIngame;
    public GameObject uiPopups;
    public GameObject inventory;

    private Popup popup;

    /// <summary>
    /// Assigned in the constructor; the static ClosePopup reaches the current popup through it.
    /// </summary>
    private static MenuController instance;
    /// <summary>
    /// True between ShowInGameUi and ShowMainMenu; it decides popup side effects, what Hide(false)
    /// restores and what the back button does.
    /// </summary>
    public bool isIngame = false;

    private MusicTheme musicTheme;

    public MenuController() {
        instance = this;
    }

    protected void Start() {
        this.musicTheme = this.GetComponent<MusicTheme>();
        this.ShowMainMenu();
        this.menuCamera.Activate(FixedCameraTransition.AnimateNatural);

        // setup android back button
        gameObject.AddComponent<AndroidBackButton>();
    }

    /// <summary>
    /// Dispatches on the calling GameObject's name, so a renamed button falls through to the
    /// warning. PlayButton locks the store start button; opening the MainMenu popup unlocks it.
    /// </summary>
    public void OnUpdateMenu(EventInfo _info) {
        GameObject caller = _info.caller.gameObject;
        switch(caller.name) {
        // main menu
        case "PlayButton":
            ShowPopup(PopupType.LoadAndSave);
            Store.IngameStoreUI.LockStartButton(true);
            break;
        case "ShopButton":
            Store.IngameStoreUI.Show();
            break;
        // ingame menu
        case "HomeButton":
            GoHome();
            break;
        case "BrushButton":
            StrokeButtons.StartMinigame(true);
            break;
        case "StrokeButton":
            StrokeButtons.StartMinigame(false);
            break;
        // special
        case "NpcPortrait":
            NpcManager.StartMatching();
            break;
        case "VideoButton":
            RewardedVideos.OnButtonClicked();
            break;
        case "AchievementButton":
            ShowPopup(PopupType.Achievements);
            break;
        case "DecoShopButton":
            ShowPopup(PopupType.Decoration);
            break;
        default:
            Debug.LogWarning("unknown menu button clicked");
            break;
        }
    }

    /// <summary>
    /// Saves first because StopPlaying unloads the save game; StopPlaying already opens the
    /// MainMenu popup through ShowMainMenu, so this request is skipped.
    /// </summary>
    public void GoHome() {
        Game.Save();
        Game.StopPlaying();
        ShowPopup(PopupType.MainMenu);
    }

    public void ShowInGameUi() {
        // Set first so popups opened from now on take the in-game path in OpenPopup and
        // ClosePopup.
        this.isIngame = true;
        CrossPromoWrapper.Show(false);
        CameraControl.GetInstance().SkipFade();
        this.menuCamera.Deactivate(FixedCameraTransition.Smooth);
        FranksUtils.SetActiveRecursively(this.uiMenu, false);
        FranksUtils.SetActiveRecursively(this.uiIngame, true);

        this.ResetAnimation(this.inventory);

        gameObject.SetActive(true);
        this.musicTheme.FadeOut();
    }

    public void ShowMainMenu() {
        // Cleared before ShowPopup so OpenPopup's MainMenu branch restores cross promo, start
        // button and options.
        this.isIngame = false;
        CameraControl.GetInstance().SkipFade();
        this.menuCamera.Activate(FixedCameraTransition.Smooth);
        FranksUtils.SetActiveRecursively(this.uiMenu, true);
        FranksUtils.SetActiveRecursively(this.uiIngame, false);
        this.ShowPopup(PopupType.MainMenu);
        this.musicTheme.FadeIn();

        CrossPromoWrapper.Show(true);
    }

    /// <summary>
    /// Hiding turns off both UI roots and the current popup; unhiding restores only the root
    /// matching isIngame, plus the popup. The store button is re-evaluated either way.
    /// </summary>
    public void Hide(bool _hide) {
        if (_hide) {
            FranksUtils.SetActiveRecursively(this.uiMenu, false);
            FranksUtils.SetActiveRecursively(this.uiIngame, false);
            if(this.popup != null) {
                this.popup.gameObject.SetActive(false);
            }
        }
        else {
            FranksUtils.SetActiveRecursively(this.uiMenu, !this.isIngame);
            FranksUtils.SetActiveRecursively(this.uiIngame, this.isIngame);
            if (this.popup != null) {
                this.popup.gameObject.SetActive(true);
            }
        }

        Game.SetIngameStoreButton();
    }

    public Popup GetPopup() {
        return this.popup;
    }

    /// <summary>
    /// Toggles render on every UITextField under the object named world_dynamic; OpenPopup turns
    /// them off and ClosePopup back on.
    /// </summary>
    public static void SetWorldTextsRenderingEnabled(bool _enabled) {
        GameObject world = GameObject.Find("world_dynamic");
        UITextField[] txtfields = world.GetComponentsInChildren<UITextField>();
        for (int i=0; i<txtfields.Length; i++) {
            txtfields[i].render = _enabled;
        }
    }

    public void ShowPopup(PopupType _type) {
        this.ShowPopup(_type, PopupBehavior.SkipIfAlreadyPresent);
    }

    /// <summary>
    /// Only one popup exists at a time. A different type replaces the current one; for the same
    /// type, Skip keeps it, Reopen destroys and recreates it, Close destroys it. Example: with
    /// MainMenu open, MainMenu requested with CloseIfAlreadyPresent leaves no popup.
    /// </summary>
    public void ShowPopup(PopupType _type, PopupBehavior _behavior) {
        bool hasPopup = (this.popup != null && this.popup.type == _type);

        // no popup of same type yet, kill previous popup (if any) and open a new popup
        if (!hasPopup) {
            MenuController.ClosePopup();
            this.OpenPopup(_type);
        }
        else {
            switch (_behavior) {
            // keep current popup but do nothing else
            case PopupBehavior.SkipIfAlreadyPresent:
                print("skipping popup request, popup is already active");
                break;

            // close current popup and reopen same popup
            case PopupBehavior.ReopenIfAlreadyPresent:
                print("reopening the popup, even though it was already present");
                MenuController.ClosePopup();
                this.OpenPopup(_type);
                break;

            // close popup and do nothing else
            case PopupBehavior.CloseIfAlreadyPresent:
                print("popup already there, closing it");
                MenuController.ClosePopup();
                break;
            }
        }
    }

    private void OpenPopup(PopupType _type) {
        // When no prefab is found it returns after ShowPopup has already closed the previous
        // popup, leaving none open.
        Popup popupPrefab = this.GetPopupPrefab(_type);
        if(popupPrefab == null) {
            Debug.LogError("popup not found: " + _type);
            return;
        }

        // Only in the menu: MainMenu shows cross promo, unlocks and shows the start button and
        // resets options; any other popup hides all three.
        if (!this.isIngame) {
            if (_type == PopupType.MainMenu) {
                // show crosspromo
                CrossPromoWrapper.Show(true);
                // reset start button
                Store.IngameStoreUI.LockStartButton(false);
                Store.IngameStoreUI.ShowStartButton(true);
                OptionsMenu.SetState(OptionsMenu.State.start);
            } else {
                // hide start game button
                Store.IngameStoreUI.ShowStartButton(false);
                OptionsMenu.SetState(OptionsMenu.State.hide);
                // hide crosspromo
                CrossPromoWrapper.Show(false);
            }
        }

        Inventory.StopDrag();

        // The new popup replaces this.popup, sits under uiPopups and plays its show animations;
        // QuestDialog gets its own sound.
        GameObject obj = GameObject.Instantiate(popupPrefab.gameObject);
        this.popup = obj.GetComponent<Popup>();
        this.popup.gameObject.transform.parent = uiPopups.transform;
        this.PlayAnimation(this.popup.gameObject, true);
        if (_type != PopupType.QuestDialog) {
            SoundPlayer.Instance.Play(ESound.PopupOpen);
        }
        else {
            SoundPlayer.Instance.Play(ESound.PopupQuest);
        }

        // hide menus if popup opends
        if (this.popup.hideIngameMenuWhenOpen) {
            FranksUtils.SetActiveRecursively(this.uiIngame, false);
        }

        // The day cycle pause follows pauseOnOpen now and pauseOnClose when the popup is closed.
        Game.GetDayCycle().SetPause(popup.pauseOnOpen);

        MenuController.SetWorldTextsRenderingEnabled(false);

        // disable drag etc.
        if (CameraMove.GetInstance() != null) {
            CameraMove.GetInstance().ResetDelta();
            CameraMove.GetInstance().EndDrag();
        }
    }

    private Popup GetPopupPrefab(PopupType _type) {
        string prefabName = "popups/Popup"+_type.ToString();
        GameObject obj = (GameObject)Resources.Load(prefabName);
        if (obj != null) {
            return obj.GetComponent<Popup>();
        }
        Debug.LogError("popup prefab file not found: " + _type);
        return null;
    }

    /// <summary>
    /// With no popup open it only re-enables world texts and refreshes the store button. The
    /// in-game UI hidden at open is restored only while in game, and Update is broadcast so its
    /// elements refresh at once.
    /// </summary>
    public static void ClosePopup() {
        if(instance.popup != null) {
            print("close popup: " + instance.popup.gameObject.name);
            Game.GetDayCycle().SetPause(instance.popup.pauseOnClose);

            if (instance.popup.hideIngameMenuWhenOpen && instance.isIngame) {
                FranksUtils.SetActiveRecursively(instance.uiIngame, true);
                instance.uiIngame.BroadcastMessage("Update");
            }

            // Blocking rects are disabled directly because Destroy removes the object only after
            // the current frame.
            instance.popup.DisableBlockingRects();
            try {
                Destroy(instance.popup.gameObject);
            } catch {
                Debug.LogError ("error destroying popup!!!");
            }
            instance.popup = null;
        }

        MenuController.SetWorldTextsRenderingEnabled(true);

        Game.SetIngameStoreButton();
    }

    /// <summary>
    /// Relies on ShowPopup leaving a Notify popup in this.popup; an already open Notify popup is
    /// kept and only its text changes.
    /// </summary>
    public void Notify(string _text) {
        ShowPopup(PopupType.Notify);
        UITextField text = this.popup.gameObject.GetComponentInChildren<UITextField>();
        text.SetText(_text);
    }

    private void ResetAnimation(GameObject _obj) {
        Component[] anims = _obj.GetComponentsInChildren(typeof(UIAnimation));
        for (int i = 0; i < anims.Length; i++) {
            ((UIAnimation)anims[i]).Reset();
        }
    }

    private void PlayAnimation(GameObject _obj, bool _show) {
        Component[] anims = _obj.GetComponentsInChildren(typeof(UIAnimation));
        for (int i = 0; i < anims.Length; i++) {
            UIAnimation anim = anims[i] as UIAnimation;
            if (_show) {
                anim.Show();
            } else {
                anim.Hide();
            }
        }
    }

    /// <summary>
    /// Longest moveTimeSeconds among the UIAnimations under the object, 0 if none; for example 0.3
    /// and 0.5 give 0.5.
    /// </summary>
    private float GetLongestAnimationTime(GameObject _obj) {

        float maxTime = 0;
        Component[] anims = _obj.GetComponentsInChildren(typeof(UIAnimation));
        for (int i = 0; i < anims.Length; i++) {
            float time = (anims[i] as UIAnimation).moveTimeSeconds;
            maxTime = Mathf.Max(maxTime, time);
        }
        return maxTime;
    }

    /// <summary>
    /// Applies pauseOnClose at once; the coroutine then plays the hide animations, waits for the
    /// longest one, destroys the popup and, when the menu UI is active, opens the MainMenu popup
    /// again.
    /// </summary>
    public void OnClosePopup(EventInfo _info) {
        Game.GetDayCycle().SetPause(instance.popup.pauseOnClose);
        StartCoroutine(OnClosePopupDelayed(_info));
    }

    private IEnumerator OnClosePopupDelayed(EventInfo _info) {
        float fadeTime = GetLongestAnimationTime(this.popup.gameObject);
        this.PlayAnimation(this.popup.gameObject, false);

        yield return new WaitForSeconds(fadeTime);
        MenuController.ClosePopup();
        if (this.uiMenu.gameObject.activeInHierarchy) {
            this.ShowPopup(PopupType.MainMenu);
        }
    }

    /// <summary>
    /// Closes immediately without hide animations, starts the video with true, and in the menu
    /// reopens the MainMenu popup.
    /// </summary>
    public void OnShowVideo(EventInfo _info) {
        Game.GetDayCycle().SetPause(instance.popup.pauseOnClose);
        MenuController.ClosePopup();
        RewardedVideos.ShowVideo(true);
        if (this.uiMenu.gameObject.activeInHierarchy) {
            this.ShowPopup(PopupType.MainMenu);
        }
    }

    /// <summary>
    /// Like OnClosePopup, but calls ShowVideo with false before the animated close.
    /// </summary>
    public void OnShowVideoNot(EventInfo _info) {
        Game.GetDayCycle().SetPause(instance.popup.pauseOnClose);
        RewardedVideos.ShowVideo(false);
        StartCoroutine(OnClosePopupDelayed(_info));
    }
}
