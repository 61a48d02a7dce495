// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): prints its app events; Canvas.Pay is billing and
// always answers unpaid.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity {
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool _isUnityShown);
	public delegate void FacebookDelegate<T>(T _result) where T : IResult;

	public static class FB {
		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate _onInit, HideUnityDelegate _onHide) {
			Debug.Log("FB: Init");
			IsInitialized = true;
			// _onHide is ignored; the SDK calls it when hiding or showing the game.
			_onInit();
		}

		public static void ActivateApp() {
			Debug.Log("FB: ActivateApp");
		}

		public static void LogPurchase(float _amount, string _currency, Dictionary<string, object> _parameters) {
			string text = "FB: LogPurchase " + _amount + " " + _currency;
			// Null parameters throw here; the SDK accepts null.
			foreach (KeyValuePair<string, object> p in _parameters)
				text += ", " + p.Key + "=" + p.Value;
			Debug.Log(text);
		}

		public static class Canvas {
			public static void Pay(string _product, string _action, int _quantity, int? _quantityMin, int? _quantityMax, string _requestId, string _pricepointId, string _testCurrency, FacebookDelegate<IPayResult> _callback) {
				Debug.Log("FB: Canvas.Pay " + _action + " " + _quantity + " x " + _product + ": no payment service, not paid");
				_callback(new PayResult());
			}
		}
	}
}
