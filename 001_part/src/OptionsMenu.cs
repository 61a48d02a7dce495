/*
 * Static entry point for an options overlay. Init keeps the object alive across scenes, activates
 * it and initializes its UI. SetState passes display states to that UI, but only after Init
 * succeeded. ShowPolicy opens the privacy page in German or English, depending on the active
 * locale, and then notifies the click callback given to Init.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour
{
    public enum PlatformID {
		undef=0,
		ios=1,
		google=2,
		amazon=3,
		opera=4,
		samsung=5,
        windows=6,
        windowsPhone=7
	}

	public enum State {
		hide = 0,
		start = 1,	// start button and version number only
		full = 2	// complete ui
	}

	// delegate callbacks
	public delegate void StandardDelegate ();

    private static string urlPolicyDE = "http://www.privacy-info.example/de/datenschutz/";
	private static string urlPolicy = "http://www.privacy-info.example/en/privacy-policy/";

	public OptionsMenuUI ui; // handled back to OptionsMenuUI.cs

	private static OptionsMenu instance;
	private static StandardDelegate onButtonClickCallback;

	public static bool initialized {
		get;
		protected set;
	}

	void Awake()
	{
		instance = this;
	}

	// called once by source
	public static bool	Init( StandardDelegate _onButtonClickCallback)
	{
        // Returns false when no instance has woken yet, which happens if Init is called before
        // this component's Awake.
        if(instance == null)
        {
            Debug.LogError("Config - Init(): not instantiated!");
            return false;
        }
        DontDestroyOnLoad(instance.gameObject);
        instance.gameObject.SetActive(true);

        onButtonClickCallback = _onButtonClickCallback;
		
		Debug.Log("Config - Init()!");

		if ( instance.ui != null )
			instance.ui.Init();

		initialized = true;
		return true;
	}

	public static void SetState(OptionsMenu.State _state)
	{
		// Without a successful Init, state changes are dropped with a warning.
		if( !initialized ) {
			Debug.LogWarning("Config: SetState() - Config not initialized!");
			return;
		}

		Debug.LogWarning("Config: SetState - "+_state);

		instance.ui.SetState( _state);
	}

	//------------------------------------------------------------------------------------------------
	// Policy

	public static void ShowPolicy()
	{
        // Any locale whose code contains de, such as de or de-at, gets the German page.
        Application.OpenURL(LocaManager.activeLocale.Contains("de") ? urlPolicyDE : urlPolicy);

        if (onButtonClickCallback != null)
            onButtonClickCallback();
	}
}
