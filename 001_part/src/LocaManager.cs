/*
 * Loads localized texts for the device language and answers text lookups by id for the rest of the
 * game. Awake reads the system locale, normalizes it and loads the matching text file from
 * Resources. If that file is missing, it falls back from region to base language to English. It
 * then passes the loaded character set and the FONT entry to FontManager. GetString and Exists put
 * ids without a dot into the Default section before the lookup.
 */
using System;
using BrinozaTools;

public class LocaManager : UnityEngine.MonoBehaviour
{
	public string editorLocale = "en";

	private static LocaManager instance;

	private static ILocaManager locaMgr;

	public static string systemLocale {
		get;
		protected set;
	}

	public static string activeLocale {
		get;
		protected set;
	}

	public static bool initialized {
		get {
			return instance != null;
		}
	}

	public LocaManager () : base ()
	{
		LocaManager.activeLocale = "en";
		instance = this;
	}


	public static void InitForEditor ()
	{
		instance.Awake();
	}

	public void Awake ()
	{
		locaMgr = ILocaManager.Instance();
		systemLocale = SystemLocaleWrapper.GetPreferredLocale();

		if ( UnityEngine.Application.isEditor)
		{
			SetLocale( editorLocale);
		}
		else if ( String.IsNullOrEmpty(systemLocale))
		{
			SetLocale("en");
		}
		else {
			// Turns a value such as pt_BR into pt-br, the hyphenated lower-case form that
			// GetFallbackLanguage splits at the hyphen.
			systemLocale = systemLocale.Replace('_', '-' );
			systemLocale = systemLocale.ToLower();

			SetLocale( systemLocale);
		}

		// Runs after SetLocale, so the character set and the FONT string come from the language
		// that actually loaded.
		FontManager.SetLocaChars( locaMgr.GetUsedCharacterSet(), GetString("FONT"));
	}

	public static string GetString(string _id)
	{
		if (_id == null || _id == String.Empty)
		{
			UnityEngine.Debug.LogError("empty loca id");
			return "ERROR";
		}

		// An id such as TITLE is looked up as Default.TITLE; an id that already contains a dot is
		// used as given.
		if ( _id.IndexOf('.') == -1)
		{
			_id = "Default." + _id;
		}

		string str = locaMgr[_id];

		// A missing entry returns a visible placeholder instead of null, so callers can assign the
		// result straight to a text field.
		if (str == null)
		{
			return "UNKNOWN_LOCA_" + _id;
		}

		str = str.Replace( "%BREAK%", "\n");
		return str;
	}

	public static bool Exists( string _id)
	{
		if ( _id.IndexOf('.') == -1)
		{
			_id = "Default." + _id;
		}

		return locaMgr[_id] != null;
	}

	public static void SetLocale(string _locale)
	{
		activeLocale = _locale;
		UnityEngine.TextAsset textFile = null; 
		
		// Tries loca files down the fallback chain until one loads; for pt-br the chain is pt-br,
		// pt, en. activeLocale ends as the locale that loaded, or null if none did.
		do
		{
			textFile = UnityEngine.Resources.Load<UnityEngine.TextAsset>(baseFileName + activeLocale); 
			if( textFile != null)
			{
				locaMgr.LoadFromText( textFile.bytes);
				UnityEngine.MonoBehaviour.print("SetLocale: " + activeLocale + " (requested locale was: " + _locale + ")");
				return;
			}
			
			activeLocale = GetFallbackLanguage( activeLocale);
		} while( !String.IsNullOrEmpty( activeLocale) );

		UnityEngine.MonoBehaviour.print("SetLocale: " + _locale + " not found!");
	}

    /// <summary>
    /// Returns the part before the first hyphen, or en for a plain language code. It returns null
    /// once en is reached or the input is empty, which ends the SetLocale loop.
    /// </summary>
    private static string GetFallbackLanguage( string _language)
    {

        if ( string.IsNullOrEmpty(_language) || String.Equals( _language, "en") )
            return null;

        int idx = _language.IndexOf( '-');
        string result = String.Empty;
        if (idx < 0)
            result = "en";
        else
            result = _language.Substring( 0, idx);


        UnityEngine.Debug.Log("LocaManager: GetFallbackLanguage("+_language+"): "+result);

        return result;
    }

	public static string baseFileName = "xml/loca_";
}
