/*
 * Counts app starts in PlayerPrefs and shows a native rating dialog when the count reaches a set
 * number. RateMyAppWrapper sets up the dialog with a store link and localized texts. The native
 * side reports the chosen button by sending a message to OnRateMyAppButtonResult on the named game
 * object. Remind later resets the counter to 0, so the dialog returns after the same number of
 * starts. Rate now and do not ask again set the counter to 999, beyond the default trigger of 10.
 */
using System;
using UnityEngine;

public class RateMyApp : MonoBehaviour
{
	public int showRatePopupAfterNStarts = 10;

	public string appIdFreeIos = "YOUR_IOS_FREE_APP_ID";
	public string appIdFullIos = "YOUR_IOS_FULL_APP_ID";

	public string appIdFreeAmazon = "YOUR_AMAZON_FREE_APP_ID";
	public string appIdFullAmazon = "YOUR_AMAZON_FULL_APP_ID";

	public string appIdFreeGoogle = "YOUR_GOOGLE_PACKAGE_NAME";
	public string appIdFullGoogle = "YOUR_GOOGLE_PACKAGE_NAME";

	private static string key = "RateMyAppStarts";

	private static string urlIosOld = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=";
	private static string urlIos7 = "itms-apps://itunes.apple.com/app/id";
	private static string urlAmazon = "http://www.amazon.de/gp/aw/cr/";
	private static string urlGoogle = "https://play.google.com/store/apps/details?id=";
	private static string urlIos = String.Empty;

	protected void Start()
	{
		// A missing key reads as 0, so the first start stores 1.
		int starts = PlayerPrefs.GetInt( key);
		starts++;
		PlayerPrefs.SetInt( key, starts);

		Debug.Log("rate my app: starts="+starts);
		
		// The exact equality means the dialog shows at one start count only, for example the tenth
		// start with the default setting.
		if( starts == showRatePopupAfterNStarts)
		{
			Debug.Log("rate my app: show rating popup now!!!");

			ShowReviewPopup(gameObject.name);
		}

        urlIos = urlIosOld;

        if (urlIosOld.Length == 0 || urlIos7.Length == 0 || urlAmazon.Length == 0 || urlGoogle.Length == 0 || urlIos.Length == 0)
        {
            Debug.LogError("rate my app urls are empty (this should never happen, not even in the editor)!");
        }
	}

    public void ShowReviewPopup( string _receiverObjectName)
	{
		// The link is built from the Google Play prefix and the free package name.
		string url = urlGoogle+ appIdFreeGoogle;

		Debug.Log("rate my app urL: "+url);

		RateMyAppWrapper.SetITunesURL(url);
		
		// loca
		string titleString = LocaManager.GetString("RATEMYAPP_TITLE");
		string messageString = LocaManager.GetString("RATEMYAPP_MESSAGE");
		string buttonRemind = LocaManager.GetString("RATEMYAPP_BTN_REMIND");
		string buttonRateNow = LocaManager.GetString("RATEMYAPP_BTN_RATENOW");
		string buttonIgnore = LocaManager.GetString("RATEMYAPP_BTN_IGNORE");
		
		RateMyAppWrapper.SetLocalizedStrings(titleString, messageString, buttonRemind, buttonRateNow, buttonIgnore);
		// The receiver name tells the native code which object gets the OnRateMyAppButtonResult
		// message.
		RateMyAppWrapper.AskForReview(_receiverObjectName);
	}

	public void OnRateMyAppButtonResult(string _message)
	{
		Debug.Log("rate my app button result: "+_message);

		// The native side sends the button index as text. int.Parse throws on text that is not a
		// number; a number outside 0 to 2 takes the default branch.
		switch( int.Parse(_message))
		{
		case 0:
			{
				Debug.Log("rate my app: button result = 0 (remind me later)");
				Result(0, "remind me later", "RateMyAppLater");
				break;
			}
		case 1:
			{
				Debug.Log("rate my app: button result = 1 (rate it now)");
				Result(999, "rate it now", "RateMyAppYes");
				break;
			}	
		case 2:
			{
				Debug.Log("rate my app: button result = 2 (do not ask again)");
				Result(999, "do not ask again", "RateMyAppNo");
				break;
			}	
		case -1:	// unknown
		default:
			{
				Debug.Log("rate my app: button result = -1 (unknown)");
				Result(0, "unknown", null);
				break;
			}	
		}
	}

	private void Result( int _starts, string _event, string _adjustIoEvent)
	{
        // Writes the new start count: 0 restarts the countdown, and 999 keeps it past the trigger.
        PlayerPrefs.SetInt( key, _starts);
	}
}
