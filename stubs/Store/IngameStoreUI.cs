// Stand-in for the in-app store plug-in's UI (Store.IngameStoreUI): opens and closes the store and keeps the start
// button's state; buying in it is billing and is never paid.
using UnityEngine;

namespace Store {
	public static class IngameStoreUI {
		public static bool startButtonShown { get; private set; }
		public static bool startButtonLocked { get; private set; }

		public static void Show() {
			Open(string.Join(", ", IngameStore.offer));
		}

		public static void Show(string _productId) {
			Open(_productId);
		}

		public static void Hide() {
			Debug.Log("IngameStoreUI: store closed");
			IngameStore.StoreVisibilityCallback?.Invoke(false);
		}

		public static void Buy(string _productId) {
			Debug.Log("IngameStoreUI: Buy " + _productId + ": the payment was not made, nothing purchased");
		}

		public static void ShowStartButton(bool _show) {
			Debug.Log("IngameStoreUI: start button shown " + _show);
			startButtonShown = _show;
		}

		public static void LockStartButton(bool _lock) {
			Debug.Log("IngameStoreUI: start button locked " + _lock);
			startButtonLocked = _lock;
		}

		static void Open(string _offer) {
			Debug.Log("IngameStoreUI: store open, offer: " + _offer);
			IngameStore.StoreVisibilityCallback?.Invoke(true);
		}
	}
}
