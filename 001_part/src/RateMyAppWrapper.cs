/*
 * Collects the rating dialog's link and texts in static fields and hands them to an Android Java
 * helper that shows the dialog. Callers set the link and the texts first, then call AskForReview.
 * AskForReview creates the Java object on first use from Unity's current activity, copies all
 * values into it and asks it to show the dialog. In the editor nothing is stored or shown; each
 * method only logs a warning.
 */
using UnityEngine;

public class RateMyAppWrapper
{
	private static AndroidJavaObject javaObject;
	
	// properties from ios
	private static string url;
	private static string windowTitle;
	private static string windowMessage;
	private static string windowButtonRemind;
	private static string windowButtonRateNow;
	private static string windowButtonIgnore;
	
	//--------------------------------------------------------------------
	
	private static void InitJavaObject()
	{
		// The Java object is created once and reused for every later dialog.
		if (javaObject!=null) 
		{
			Debug.LogWarning("AndroidRateMyApp java object already initialized... skipping");
			return;
		}
		
		const string jniClass = "com.brinoza.tools.AndroidRateMyApp";
		// The class and activity wrappers are disposed right after the constructor call; only
		// javaObject is kept.
		using(AndroidJavaClass jniClassPointer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject activity = jniClassPointer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				javaObject = new AndroidJavaObject(jniClass, activity);
			}
		}
	}

	//--------------------------------------------------------------------
	
	public static void AskForReview( string _callbackObjectName)
	{
		if( UnityEngine.Application.isEditor)
		{
			Debug.LogWarning("review dialog should be shown now (this is supported only on ios device)");
		}
		else 
		{
			InitJavaObject();
			// The argument order must match the Java SetMembers method: receiver name, the five
			// texts, then the link.
			javaObject.Call("SetMembers", _callbackObjectName, 
			            windowTitle, windowMessage, windowButtonRemind, windowButtonRateNow, windowButtonIgnore, url);
			
			javaObject.Call("ShowRateDialog");
		}
	}
	
	//--------------------------------------------------------------------
	
	public static void SetITunesURL( string _url)
	{
		if( UnityEngine.Application.isEditor)
		{
			Debug.LogWarning("cannot send itunes url to obj-c in editor)");
		}
		else 
		{
			url = _url;
		}
	}
	
	//--------------------------------------------------------------------
	
	public static void SetLocalizedStrings( string _windowTitle, string _windowMessage, string _windowButtonRemind, string _windowButtonRateNow, string _windowButtonIgnore)
	{
		if( UnityEngine.Application.isEditor)
		{
			Debug.LogWarning("cannot send loca strings to obj-c in editor)");
		}
		else 
		{
			windowTitle = _windowTitle;
			windowMessage = _windowMessage;
			windowButtonRemind = _windowButtonRemind;
			windowButtonRateNow = _windowButtonRateNow;
			windowButtonIgnore = _windowButtonIgnore;
			
		}
	}
}
