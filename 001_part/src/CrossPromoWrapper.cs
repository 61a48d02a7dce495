/*
 * Configures and starts a cross-promotion overlay for the Google platform, and ties its focus
 * requests to the game's input lock and HUD. Init picks a config entry and fills an options object
 * with localized texts, FontManager fonts, callbacks and a save-file path. Only after that does it
 * initialize and start the cross-promo system. A lock request stores the overlay's callback, locks
 * FocusManager, notifies the static HUD delegate and hides the store start button; a release
 * reverses the lock, the HUD state and the button. LocaManager and FontManager must be set up
 * before Init, because their strings and fonts are read here.
 */
using UnityEngine;

public class CrossPromoWrapper : MonoBehaviour {

	[System.Serializable]
	public class PlatformConfig
	{
		public string id;
		public CrossPromo.PlatformID platform;
		public bool full;
		public string appID;
		public bool parental;
	}

    public PlatformConfig[] configs;
    public string urlFacebookBrowser;
    public string urlFacebookApp;
    public CrossPromo.StandardDelegate onButtonClickCallback;
    public string nameSaveFile = "crosspromo.sav";

    public delegate void OnLockedDelegateCrossPromo();
    public delegate void OnLockedDelegateHUD(bool _locked);

    private CrossPromo.StandardDelegate onLockedCrossPromo;
    public static OnLockedDelegateHUD onLockedHUD;

    private static CrossPromoWrapper instance;

	public CrossPromoWrapper()
	{
		instance = this;
	}

	public void Init()
	{
		bool found = false;

		CrossPromo.Options options = new CrossPromo.Options();
		options.platform = CrossPromo.PlatformID.google;

		// Scans configs in order and takes the first Google entry whose full flag is false. For
		// example, the entries [google full, google free] select the second one. If nothing
		// matches, found stays false and parentalMode keeps its default, which decides the start
		// button text below.
		for( int i=0; i<configs.Length; i++)
		{
			if ( configs[i].platform != options.platform)
				continue;

			if ( configs[i].full)
				continue;

			options.id = configs[i].appID;
			options.parentalMode = configs[i].parental;

			found = true;
			break;
		}

        options.textStartButton = LocaManager.GetString(options.parentalMode ? "PARENTAL_BUTTON" : "BUTTON_NEWS");
        options.textTitleBanner = LocaManager.GetString("NEWS_HEADER");
        options.textParentPopup = LocaManager.GetString("PARENTAL_INFO");
        options.textParentButton = LocaManager.GetString("PARENTAL_CONFIRM");

        options.fontStartButtonCounter = FontManager.fontBold;
        options.fontStartButton = FontManager.fontStd;
        options.fontParentPopup = FontManager.fontStd;
        options.fontParentButton = FontManager.fontStd;
        options.fontTitleBanner = FontManager.fontBold;
        options.fontParentCounter = FontManager.fontCounter;

        options.refreshInterval = 300;	// refreshs url after specific time in seconds
        options.language = LocaManager.activeLocale;

		options.requestFocusCallback = OnRequestLock;
		options.releaseFocusCallback = OnReleaseLock;

		options.onButtonClickCallback = onButtonClickCallback;

        options.urlFacebookBrowser = urlFacebookBrowser;
        options.urlFacebookApp = urlFacebookApp;

        options.fadeMode = false;

        // In the editor the save file goes into a Savegames folder next to the Assets folder,
        // which is created on demand. On devices it goes into the persistent data path.
        if( UnityEngine.Application.isEditor)
        {
            options.pathSaveFile = Application.dataPath + "/../Savegames/";
            if ( !System.IO.Directory.Exists( options.pathSaveFile))
            {
                System.IO.Directory.CreateDirectory( options.pathSaveFile);
            }
            options.pathSaveFile += nameSaveFile;
        }
        else
        {
            options.pathSaveFile = Application.persistentDataPath + "/" + nameSaveFile;
        }

		// Texts and fonts are filled in even without a match, but the cross-promo system is only
		// initialized and started when a config was found.
		if ( found)
        {
		    CrossPromo.CrossPromo.Init(options);	// crosspromo stuff has to be initialized only once
		    CrossPromo.CrossPromo.SetState(CrossPromo.State.start);
        }
		else
			Debug.LogWarning("CrossPromoWrapper: no suitable config found for "+options.platform);
	}

	/// <summary>
	/// Called by the cross-promo system when it wants input focus. The game is locked and the HUD
	/// told first, then the given callback runs at once. The callback is also kept so that
	/// OnGetFocus can call it again.
	/// </summary>
	public void OnRequestLock(CrossPromo.StandardDelegate _callback)
	{
        onLockedCrossPromo = _callback;
        FocusManager.SetLocked(true);

        if ( onLockedHUD != null)
            onLockedHUD(true);

        if ( onLockedCrossPromo != null)
            onLockedCrossPromo();

        Store.IngameStoreUI.ShowStartButton(false);
	}

	/// <summary>
	/// Repeats the lock notification to the HUD and to the stored cross-promo callback. It does not
	/// touch FocusManager or the store button.
	/// </summary>
	public void OnGetFocus()
	{
        if ( onLockedHUD != null)
            onLockedHUD(true);

        if ( onLockedCrossPromo != null)
            onLockedCrossPromo();
	}

    /// <summary>
    /// Counterpart of OnRequestLock: unlocks the HUD and FocusManager and shows the store start
    /// button again. The stored callback is kept.
    /// </summary>
    public void OnReleaseLock()
    {
        if(onLockedHUD != null)
            onLockedHUD(false);
        FocusManager.SetLocked(false);
        Store.IngameStoreUI.ShowStartButton(true);
    }

	/// <summary>
	/// Switches the overlay between its start state and hidden. This assumes Init found a config
	/// and initialized the cross-promo system.
	/// </summary>
	public static void Show( bool _show)
	{
		CrossPromo.CrossPromo.SetState( _show ? CrossPromo.State.start : CrossPromo.State.hide);
	}
}
