// Stand-in for the IronSource ad network SDK's events (IronSourceEvents); the stand-in agent raises them.
using System;

public static class IronSourceEvents {
	public static Action onRewardedVideoAdOpenedEvent, onRewardedVideoAdClosedEvent, onRewardedVideoAdStartedEvent, onRewardedVideoAdEndedEvent;
	public static Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static Action<IronSourceError> onRewardedVideoAdShowFailedEvent, onInterstitialAdLoadFailedEvent, onInterstitialAdShowFailedEvent;
	public static Action onInterstitialAdReadyEvent, onInterstitialAdShowSucceededEvent, onInterstitialAdClickedEvent, onInterstitialAdOpenedEvent, onInterstitialAdClosedEvent;
}
