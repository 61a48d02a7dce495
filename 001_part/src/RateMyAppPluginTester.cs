/*
 * Debug overlay that shows the last rating result as an on-screen button. Clicking it reopens the
 * rating dialog through the first RateMyApp found, with this object as the receiver of the result.
 */
using System;
using UnityEngine;

public class RateMyAppPluginTester : MonoBehaviour
{
	private string message = "click to show rate popup";

	public void OnRateMyAppButtonResult(string _message)
	{
		message = _message;
	}

	protected void OnGUI()
	{
		if (!String.IsNullOrEmpty(message))
		{		
			bool onClick = GUI.Button (new Rect(100, 200, 400, 50), "rate my app status: " + message);
			
			if ( onClick)
			{
				RateMyApp rateMyApp = (RateMyApp) FindObjectOfType( typeof(RateMyApp));
				rateMyApp.ShowReviewPopup("RateMyAppPluginTester");
			}
		}
	}
}
