/*
 * Holds the active standard, bold and counter fonts as static properties and pre-renders the
 * glyphs the current language needs. LocaManager calls SetLocaChars with the characters of the
 * loaded texts and a font set id. Init runs once both that data and the component instance exist,
 * through Awake or SetLocaChars, whichever comes second.
 */
using UnityEngine;

[System.Serializable]
public class FontSet
{
	public string id;
	public Font fontStd;
	public Font fontBold;
	public Font fontCounter;
}

public class FontManager : MonoBehaviour
{
	private static FontManager instance;

	public static Font fontStd {
		get;
		protected set;
	}
	public static Font fontBold {
		get;
		protected set;
	}
	public static Font fontCounter {
		get;
		protected set;
	}

	public FontSet[] fontsets;
	private static int activeSet;

	private static string locaChars;
	private static string fontID;

	public static bool initialized {
		get
		{
			return instance != null;
		}
	}

	void Awake()
	{
		instance = this;

		if ( !string.IsNullOrEmpty(locaChars))
			Init();
	}

	public static void SetLocaChars( string _chars, string _fontID)
	{
		locaChars = _chars;
		fontID = _fontID;
		if (instance != null)
			Init();
	}

	private static void Init()
	{
        if (string.IsNullOrEmpty(fontID))
            Debug.LogError("FontManager Init(): fontID empty!");
        if(instance.fontsets == null || instance.fontsets.Length < 1)
        {
            Debug.LogError("FontManager Init(): no fontsets!");
            return;
        }

		activeSet = 0;
		// Copies the fonts of the first set whose id equals fontID. If none matches, the
		// properties keep their earlier values, which are null before any match.
		for ( int i=0; i<instance.fontsets.Length; i++)
		{
			if (instance.fontsets[i].id.Equals(fontID))
			{
				fontStd = instance.fontsets[i].fontStd;
				fontBold = instance.fontsets[i].fontBold;
				fontCounter = instance.fontsets[i].fontCounter;
				break;
			}
		}

		// Puts the language's characters plus digits into the font textures up front, so later
		// text draws from ready glyphs. The counter font only needs digits.
		fontStd.RequestCharactersInTexture( locaChars + "0123456789");
		fontBold.RequestCharactersInTexture( locaChars + "0123456789");
		fontCounter.RequestCharactersInTexture( "0123456789");
	}

	/// <summary>
	/// Any type other than bold or counter falls back to the standard font.
	/// </summary>
	public static Font GetFont( FontType _type)
	{
		switch( _type)
		{
		case FontType.std:
		default:
			return fontStd;
		case FontType.bold:
			return fontBold;
		case FontType.counter:
			return fontCounter;
		}
	}
}
