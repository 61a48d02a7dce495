/*
 * Controls the rewarded-video button. SetDay arms a check when the day stored in PlayerPrefs for
 * this save is behind the current day. Update then polls about once a second and shows the button
 * once a video is available, the full version is active, or it runs in the editor. A click hides
 * the button and opens a popup. ShowVideo grants the reward, for stars in the full version or
 * through an IronSource video, then records the day so SetDay does not arm again until a later
 * day.
 */
using UnityEngine;
using Store;

public class RewardedVideos : MonoBehaviour
{
    /// <summary>
    /// Starts as an empty delegate, so Invoke works with no subscribers.
    /// </summary>
    public static System.Action onVideoShown = () => {};
    public GameObject button;
    public const string key = "rwVideosDay";

    static bool			check = false;
    static int			lastDay = 0;
    static string		saveKey = string.Empty;
    
    static RewardedVideos instance;
    
    // DEBUG
    public bool forceButtonInEditor = true;
    
    static float checkCounter = 0;
    
    void Start()
    {
        instance = this;
        ShowButton(false);
    }
    
    void Update()
    {
        if (check == true) {
            checkCounter += Time.deltaTime;
            if (checkCounter < 1) {
                return;
            }

            // Subtracting 1 instead of zeroing keeps any leftover time, so checks stay about one
            // second apart.
            checkCounter--;
            if (Application.isEditor || Store.IngameStore.fullVersion || IronSourceWrapper.IsVideoAvailable()) {
                Debug.Log("RewardedVideos: IronSource ready");
                ShowButton(true);
                check = false;
            } else {
                Debug.Log("RewardedVideos: waiting for IronSource");
            }
        }
    }
    
    public static void SetDay(int _day, string _filename)
    {
        // Days 0 and 1 never arm the check.
        if (_day <= 1) {
            return;
        }

        // The key is per save file: the constant, an underscore, then the file name.
        saveKey = key + "_" + _filename;
        // The editor clause reads instance, which Start sets; it is reached only when a stored day
        // at or past _day exists.
        if (!PlayerPrefs.HasKey(saveKey) || PlayerPrefs.GetInt(saveKey) < _day || (Application.isEditor && instance.forceButtonInEditor == true) ) {
            Debug.Log("RewardedVideos: day " + _day.ToString());
            lastDay = _day;
            check = true;
        }
    }
    
    public static void OnButtonClicked()
    {
        Debug.Log("RewardedVideo: show popup");
        instance.ShowButton(false);
        check = false;
        
        // With fullVersion the reward costs requiredStarsForGroom stars instead of a video; below
        // that only a notice is shown.
        if (Store.IngameStore.fullVersion) {
            if (Game.GetSaveData().stars >= Game.requiredStarsForGroom) {
                Game.GetMenuController().ShowPopup(PopupType.RewardedVideo, PopupBehavior.SkipIfAlreadyPresent);
                Popup p = Game.GetMenuController().GetPopup();
                UITextField t = p.GetComponentInChildren<UITextField>();
                t.SetText(LocaManager.GetString("REQUEST_GROOM").Replace("%STARS%", Game.requiredStarsForGroom.ToString()));
            } else {
                Game.GetMenuController().ShowPopup(PopupType.NotifyLowStars, PopupBehavior.SkipIfAlreadyPresent);
                Popup p = Game.GetMenuController().GetPopup();
                UITextField t = p.GetComponentInChildren<UITextField>();
                t.SetText(LocaManager.GetString("REQUEST_GROOM_IMPOSSIBLE").Replace("%STARS%", Game.requiredStarsForGroom.ToString()));
            }
            return;
        }
        
        Game.GetMenuController().ShowPopup(PopupType.RewardedVideo, PopupBehavior.SkipIfAlreadyPresent);
        Popup p1 = Game.GetMenuController().GetPopup();
        UITextField t1 = p1.GetComponentInChildren<UITextField>();
        t1.SetLocalizedText("REQUEST_VIDEO");
    }
    
    public static void ShowVideo(bool _show)
    {
        if (_show) {
            Debug.Log("RewardedVideo: show video");

            if (Store.IngameStore.fullVersion) {
                OnReward();
                // Stars are taken after the reward callback has run.
                Game.GetSaveData().stars -= Game.requiredStarsForGroom;
                Game.Save();
            } else {
                
                // Debug mode only
                if (Application.isEditor == true) {
                    OnReward();
                }
                
                else {
                    IronSourceWrapper.ShowVideo(OnReward);
                }
            }

            // The day is recorded for this save's key, so SetDay arms again only for a higher day.
            PlayerPrefs.SetInt(saveKey, lastDay);
        } else {
            // Declining reshows the button without polling for availability again.
            instance.ShowButton(true);
        }
    }
    
    public static void OnReward()
    {
        Debug.Log("RewardedVideo: OnReward");
        RewardedVideos.onVideoShown.Invoke();
    }
    
    public void ShowButton(bool _show)
    {
        button.SetActive(_show);
        // StayInactive gets the same state as the button; without it the error is logged.
        StayInactive s = button.GetComponent<StayInactive>();
        if (s == null) {
            Debug.LogError("RewardedVideos - ShowButton: component StayInactive not found!");
            return;
        }

        s.SetReallyActive(_show);
    }
}
