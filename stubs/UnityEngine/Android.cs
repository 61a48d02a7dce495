// Stand-in for the game engine's Android bridge (AndroidJavaClass / AndroidJavaObject). It stands in for the phone:
// the Java classes the game calls answer here, from this machine's state where the phone would answer from its own.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		protected string className;
		private object[] state;

		public AndroidJavaObject(string _className, params object[] _args) {
			className = _className;
			state = _args;
		}

		/// <summary>
		/// The phone's locale as Java prints it (e.g. de_DE), from the machine's LANG; en_US where none is set.
		/// </summary>
		public static string PhoneLocale() {
			string lang = Environment.GetEnvironmentVariable("LANG");
			if (string.IsNullOrEmpty(lang) || lang == "C" || lang.StartsWith("C.") || lang == "POSIX") {
				return "en_US";
			}
			return lang.Split('.', '@')[0];
		}

		public void Call(string _method, params object[] _args) {
			if (className == "com.brinoza.tools.AndroidRateMyApp" && _method == "SetMembers") {
				state = _args;
			} else if (className == "com.brinoza.tools.AndroidRateMyApp" && _method == "ShowRateDialog") {
				Debug.Log("[phone] rating dialog \"" + state[1] + "\": " + state[2]);
				Debug.Log("[phone]   buttons: [" + state[3] + "] [" + state[4] + "] [" + state[5] + "], address " + state[6]);
				Debug.Log("[phone]   the answer goes to: send " + state[0] + " OnRateMyAppButtonResult 0|1|2");
			} else {
				Debug.LogWarning("[phone] " + className + "." + _method + " is not on this phone");
			}
		}

		public T Call<T>(string _method, params object[] _args) {
			if (className == "java.util.Locale" && _method == "toString") {
				return (T)state[0];
			}
			Debug.LogWarning("[phone] " + className + "." + _method + " is not on this phone");
			return default(T);
		}

		public T CallStatic<T>(string _method, params object[] _args) {
			if (className == "java.util.Locale" && _method == "getDefault") {
				return (T)(object)new AndroidJavaObject("java.util.Locale", PhoneLocale());
			}
			Debug.LogWarning("[phone] " + className + "." + _method + " is not on this phone");
			return default(T);
		}

		public T GetStatic<T>(string _field) {
			if (className == "com.unity3d.player.UnityPlayer" && _field == "currentActivity") {
				return (T)(object)new AndroidJavaObject("android.app.Activity");
			}
			Debug.LogWarning("[phone] " + className + "." + _field + " is not on this phone");
			return default(T);
		}

		public void Dispose() {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string _className) : base(_className) {
		}
	}
}
