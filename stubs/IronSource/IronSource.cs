// Stand-in for the IronSource ad network SDK's agent (IronSource.Agent): plain ads, nothing is paid.
using System;
using System.Collections.Generic;
using UnityEngine;
using static IronSourceEvents;

/// <summary>
/// Ads get ready a frame after init / loadInterstitial (which fails while offline); a shown ad raises the SDK's events one per later frame.
/// </summary>
public class IronSource {
	public static IronSource Agent { get; } = new IronSource();

	static Queue<Action> pending = new Queue<Action>();
	static GameObject ticker;
	static bool videoAvailable, interstitialReady;

	class Ticker : MonoBehaviour {
		void Update() {
			if (gameObject == ticker && pending.Count > 0)
				pending.Dequeue()();
		}
	}

	public void init(string _appKey, params string[] _adUnits) {
		Debug.Log("IronSource: init " + _appKey + " " + string.Join(",", _adUnits));
		if (ticker != null)
			UnityEngine.Object.Destroy(ticker);
		ticker = new GameObject("IronSourceAgent");
		UnityEngine.Object.DontDestroyOnLoad(ticker);
		ticker.AddComponent<Ticker>();
		pending.Clear();
		videoAvailable = interstitialReady = false;
		pending.Enqueue(SetVideoAvailable);
	}

	public void validateIntegration() {
		Debug.Log("IronSource: validateIntegration");
	}

	public void onApplicationPause(bool _paused) {
		Debug.Log("IronSource: onApplicationPause " + _paused);
	}

	public bool isInterstitialReady() {
		return interstitialReady;
	}

	public bool isRewardedVideoAvailable() {
		return videoAvailable;
	}

	public void loadInterstitial() {
		pending.Enqueue(() => {
			// Loading fails only when offline; the SDK can also fail for lack of fill or other
			// errors.
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				Debug.Log("IronSource: interstitial load failed");
				onInterstitialAdLoadFailedEvent?.Invoke(new IronSourceError(520, "No internet connection"));
				return;
			}
			Debug.Log("IronSource: interstitial ready");
			interstitialReady = true;
			onInterstitialAdReadyEvent?.Invoke();
		});
	}

	public void showInterstitial(string _placement) {
		if (!interstitialReady) {
			Raise("interstitial show failed", () => onInterstitialAdShowFailedEvent?.Invoke(new IronSourceError(509, "No ads to show")));
			return;
		}
		interstitialReady = false;
		Raise("interstitial opened " + _placement, () => onInterstitialAdOpenedEvent?.Invoke());
		Raise("interstitial show succeeded", () => onInterstitialAdShowSucceededEvent?.Invoke());
		Raise("interstitial closed", () => onInterstitialAdClosedEvent?.Invoke());
	}

	public void showRewardedVideo(string _placement) {
		if (!videoAvailable) {
			Raise("rewarded video show failed", () => onRewardedVideoAdShowFailedEvent?.Invoke(new IronSourceError(509, "No ads to show")));
			return;
		}
		videoAvailable = false;
		Raise("rewarded video opened " + _placement, () => onRewardedVideoAdOpenedEvent?.Invoke());
		Raise("rewarded video started", () => onRewardedVideoAdStartedEvent?.Invoke());
		Raise("rewarded video ended", () => onRewardedVideoAdEndedEvent?.Invoke());
		// Reward name and amount are fixed here; the SDK takes them from the placement's settings.
		Raise("rewarded video rewarded", () => onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement(_placement, "reward", 1)));
		Raise("rewarded video closed", () => onRewardedVideoAdClosedEvent?.Invoke());
		// The video is available again a frame after its close event, without any network load.
		pending.Enqueue(SetVideoAvailable);
	}

	void SetVideoAvailable() {
		Debug.Log("IronSource: rewarded video available");
		videoAvailable = true;
		onRewardedVideoAvailabilityChangedEvent?.Invoke(true);
	}

	void Raise(string _what, Action _event) {
		pending.Enqueue(() => {
			Debug.Log("IronSource: " + _what);
			_event();
		});
	}
}
