/*
 * Returns the device locale string from Java's default Locale, such as en_US, or the fixed value
 * de in the editor.
 */
using UnityEngine;

public class SystemLocaleWrapper : MonoBehaviour {

    public static string GetPreferredLocale()
    {
        if ( UnityEngine.Application.isEditor)
        {
            return "de";
        }

		// java - language
		using(var javaLocaleClass = new AndroidJavaClass("java.util.Locale"))
		using(var defaultLocaleObject = javaLocaleClass.CallStatic<AndroidJavaObject>("getDefault"))
		{
			return defaultLocaleObject.Call<string>("toString");
		}
    }
}
