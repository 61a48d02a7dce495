// Stand-in for the cross-promotion banner service's settings (CrossPromo.Options).
using System;
using UnityEngine;

namespace CrossPromo {
	/// <summary>
	/// Settings for CrossPromo.Init; the stub reads only platform, id, parentalMode and callbacks.
	/// </summary>
	public class Options {
		public PlatformID platform;
		public string id;
		public bool parentalMode;
		public string textStartButton, textTitleBanner, textParentPopup, textParentButton;
		public Font fontStartButtonCounter, fontStartButton, fontParentPopup, fontParentButton, fontTitleBanner, fontParentCounter;
		public int refreshInterval;
		public string language;
		public Action<StandardDelegate> requestFocusCallback;
		public StandardDelegate releaseFocusCallback, onButtonClickCallback;
		public string urlFacebookBrowser, urlFacebookApp;
		public bool fadeMode;
		public string pathSaveFile;
	}
}
