// Stand-in for the cross-promotion banner service (namespace CrossPromo): records its options and state, and calls
// the focus callbacks when its banner is opened or closed.
using UnityEngine;

namespace CrossPromo {
	public enum State { start, hide }
	public enum PlatformID { google, amazon, ios, windows }
	public delegate void StandardDelegate();

	public class CrossPromo {
		public static Options options { get; private set; }
		public static State state { get; private set; }

		public static void Init(Options _options) {
			Debug.Log("CrossPromo: Init " + _options.platform + " " + _options.id + ", parental " + _options.parentalMode);
			options = _options;
		}

		public static void SetState(State _state) {
			Debug.Log("CrossPromo: state " + _state);
			state = _state;
		}

		/// <summary>
		/// A click on the start button: the banner opens and takes the focus.
		/// </summary>
		public static void OpenBanner() {
			if (options == null || state != State.start) {
				Debug.Log("CrossPromo: no start button shown");
				return;
			}
			Debug.Log("CrossPromo: banner opened");
			options.onButtonClickCallback?.Invoke();
			options.requestFocusCallback?.Invoke(() => Debug.Log("CrossPromo: banner has the focus"));
		}

		public static void CloseBanner() {
			Debug.Log("CrossPromo: banner closed");
			options.releaseFocusCallback?.Invoke();
		}
	}
}
