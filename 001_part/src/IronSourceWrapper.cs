/*
 * Wraps the IronSource ad SDK for interstitial and rewarded video ads behind static methods. Awake
 * initializes the SDK with the Google key for the rewarded video, interstitial and offerwall
 * units. Start subscribes handlers to the SDK events and preloads an interstitial. Interstitials
 * are skipped in the full version, and a failed load starts another load request. A reward reaches
 * the game through the static onVideoRewardCallback, which ShowVideo sets and the rewarded event
 * invokes; most of the other handlers only log.
 */
using System;
using UnityEngine;

public class IronSourceWrapper : MonoBehaviour {

	public string keyGoogle;
	public string keyAmazon;
	public string keyIOS;

	/// <summary>
	/// Set by ShowVideo and called when the SDK reports a reward. It stays set afterwards, so a
	/// later reward without a new ShowVideo call runs the same callback.
	/// </summary>
	public static Action onVideoRewardCallback;

	private static IronSourceWrapper instance;
	/// <summary>
	/// Set to true in Awake; it gates the pause forwarding below.
	/// </summary>
	private static bool adsActive;
	private static string key;
	private static bool waitingForInterstitial;

	void Awake()
	{
        instance = this;

        DebugLog("Awake", false);
        adsActive = true;
       
        IronSource.Agent.init(keyGoogle, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.OFFERWALL);

		// Asks the SDK to check its integration setup and report the result in the log.
		IronSource.Agent.validateIntegration();
    }

    private void Start()
    {
		DebugLog("Start", false);

		IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
		IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
		IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
		IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
		IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
		IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
		IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
		IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
		IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
		IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
		// Preloads the first interstitial only after the handlers are registered, so its ready or
		// failed event reaches them.
		LoadIntertitial();
    }

	void Update()
	{

	}

	//------------------------------------------------------------------------------------------------

	public void OnApplicationPause(bool isPaused)
	{
		// Forwards Unity's pause and resume notifications to the SDK once ads are active.
		if ( adsActive)
		{
			IronSource.Agent.onApplicationPause(isPaused);
		}
	}

	//------------------------------------------------------------------------------------------------
	// Intertitials

	public static void LoadIntertitial()
	{
        // Full-version players get no interstitials, so neither a load nor a show happens.
        if(Store.IngameStore.fullVersion)
        {
            DebugLog("ShowIntertitial - full version", false);
            return;
        }
        // Requests a load only when no interstitial is already waiting, so a ready ad is not
        // requested twice.
        if (!IronSource.Agent.isInterstitialReady())
        {
            DebugLog("LoadIntertitial", false);

            IronSource.Agent.loadInterstitial();
        }
    }

	public static void ShowIntertitial()
	{
        if(Store.IngameStore.fullVersion)
        {
            DebugLog("ShowIntertitial - full version", false);
            return;
        }
        // If no ad is ready, nothing is shown this time; a load is started so that a later call
        // can show one.
        if (IronSource.Agent.isInterstitialReady())
        {
            DebugLog("ShowIntertitial(true)", false);
            IronSource.Agent.showInterstitial("DefaultInterstitial");
        }
        else {
            DebugLog("ShowIntertitial(false)", false);
            IronSource.Agent.loadInterstitial();
        }
    }

    public void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
        DebugLog("InterstitialAdLoadFailedEvent " + error.getDescription(), true);
        // Retries immediately after every load failure. The result of the retry arrives as a new
        // ready or failed event.
        IronSource.Agent.loadInterstitial();
    }

	public void InterstitialAdShowSucceededEvent()
	{
		DebugLog("InterstitialAdShowSucceededEvent", false);
	}

	public void InterstitialAdShowFailedEvent(IronSourceError error)
	{
		DebugLog("InterstitialAdShowFailedEvent " + error.getDescription(), true);
	}

	private void InterstitialAdClickedEvent()
	{
		DebugLog("InterstitialAdClickedEvent", false);
	}

	private void InterstitialAdReadyEvent()
	{
		DebugLog("InterstitialAdReadyEvent", false);
	}

	private void InterstitialAdOpenedEvent()
	{
		DebugLog("InterstitialAdOpenedEvent", false);
	}

	private void InterstitialAdClosedEvent()
	{
		DebugLog("InterstitialAdClosedEvent", false);
	}

	//------------------------------------------------------------------------------------------------
	// Rewarded Video

	public static void ShowVideo( Action _callback)
	{
		DebugLog("ShowVideo", false);

		// When no video is available nothing is shown, but the callback is still stored. Callers
		// can check IsVideoAvailable first.
		if ( IronSource.Agent.isRewardedVideoAvailable())
			IronSource.Agent.showRewardedVideo("DefaultRewardedVideo");

		onVideoRewardCallback = _callback;
	}

	private void RewardedVideoAdOpenedEvent()
	{
		DebugLog("RewardedVideoAdOpenedEvent", false);
	}

	private void RewardedVideoAdClosedEvent()
	{
		DebugLog("RewardedVideoAdClosedEvent", false);
	}

	public void RewardedVideoAvailabilityChangedEvent(bool available)
	{
		DebugLog("RewardedVideoAvailabilityChangedEvent", false);
	}

	private void RewardedVideoAdStartedEvent()
	{
		DebugLog("RewardedVideoAdStartedEvent", false);
	}

	private void RewardedVideoAdEndedEvent()
	{
		DebugLog("RewardedVideoAdEndedEvent", false);
	}

	public void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
	{
		DebugLog("RewardedVideoAdRewardedEvent", false);

		// This is the only place the game is told that a video counted; close and failure events
		// never call the callback.
		if( onVideoRewardCallback != null)
			onVideoRewardCallback();
	}

	private void RewardedVideoAdShowFailedEvent(IronSourceError error)
	{
		DebugLog("RewardedVideoAdShowFailedEvent", false);
	}

	//------------------------------------------------------------------------------------------------

	private static void DebugLog( string _msg, bool _error)
	{
		// Prefixes each message with the class name and sends errors to the error log.
		if( _error)
            Debug.LogError("IronSourceWrapper: " + _msg);
        else
            Debug.Log("IronSourceWrapper: " + _msg);
	}

	public static bool IsVideoAvailable()
	{
		// Asks the SDK each time, without caching the answer.
		return IronSource.Agent.isRewardedVideoAvailable();
	}
}
