// Stand-in for the cross-promotion banner service (namespace CrossPromo): records its options and state, draws its
// start button (in the start state) and the open banner's close button, and calls the focus callbacks when its banner
// is opened or closed.
using UnityEngine;

namespace CrossPromo {
	public enum State { start, hide }
	public enum PlatformID { google, amazon, ios, windows }
	public delegate void StandardDelegate();

	public class CrossPromo : MonoBehaviour {
		public static Options options { get; private set; }
		public static State state { get; private set; }
		static CrossPromo drawer;
		static bool bannerOpen;

		public static void Init(Options _options) {
			Debug.Log("CrossPromo: Init " + _options.platform + " " + _options.id + ", parental " + _options.parentalMode);
			options = _options;
			if (drawer == null) {
				drawer = new GameObject("CrossPromoBanner").AddComponent<CrossPromo>();
			}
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
			bannerOpen = true;
			options.onButtonClickCallback?.Invoke();
			options.requestFocusCallback?.Invoke(() => Debug.Log("CrossPromo: banner has the focus"));
		}

		public static void CloseBanner() {
			Debug.Log("CrossPromo: banner closed");
			bannerOpen = false;
			options.releaseFocusCallback?.Invoke();
		}

		/// <summary>
		/// The top right corner: the start button in the start state, the close button while the banner is open.
		/// </summary>
		void OnGUI() {
			Rect corner = new Rect(Screen.width - 110, 10, 100, 60);
			if (bannerOpen) {
				if (GUI.Button(corner, "CrossPromoClose")) {
					CloseBanner();
				}
			} else if (state == State.start && GUI.Button(corner, "CrossPromoButton")) {
				OpenBanner();
			}
		}
	}
}
