// Stand-in for the in-app store plug-in (Store.IngameStore): billing, so it answers unpaid; only a test's own call
// marks a product purchased.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Store {
	public class IngameStore : MonoBehaviour {
		public string[] productIds = new string[0];
		public string fullVersionProductId;

		public static bool fullVersion;
		public static Action<string, string, float> PurchaseCallback;
		public static Action<string> UnlockContentCallback;
		public static Action<bool> StoreVisibilityCallback;
		public static Func<string, string> LocaCallback;

		static List<string> purchased = new List<string>();
		static IngameStore instance;

		void Awake() {
			instance = this;
		}

		// the products not purchased
		internal static IEnumerable<string> offer {
			get { return instance == null ? new string[0] : instance.productIds.Where(p => !purchased.Contains(p)); }
		}

		public static int numItemsAvailable {
			get { return offer.Count(); }
		}

		public static bool IsPurchased(string _productId) {
			return purchased.Contains(_productId);
		}

		/// <summary>
		/// The store's own buttons: close it, or try to buy a product (never paid).
		/// </summary>
		void Close() {
			IngameStoreUI.Hide();
		}

		void Buy(string _productId) {
			IngameStoreUI.Buy(_productId);
		}

		public static void NotifyIAPs(bool _notify) {
			Debug.Log("IngameStore: NotifyIAPs " + _notify);
		}

		/// <summary>
		/// Only for tests: marks a product purchased and raises the purchase and unlock callbacks.
		/// </summary>
		public static void SetPurchasedForTest(string _productId, string _currency, float _price) {
			purchased.Add(_productId);
			if (instance != null && _productId == instance.fullVersionProductId)
				fullVersion = true;
			PurchaseCallback?.Invoke(_productId, _currency, _price);
			UnlockContentCallback?.Invoke(_productId);
		}
	}
}
