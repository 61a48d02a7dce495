/*
 * Starts the Facebook SDK when the component wakes and records an app activation once the SDK is
 * ready. It also offers a static helper that logs a purchase, passing the item id as an event
 * parameter.
 */
using UnityEngine;

public class FacebookWrapper : MonoBehaviour
{
    private static FacebookWrapper instance = null;

    void Awake()
    {
        instance = this;
        // On the first load, Init runs asynchronously and the activation is logged in
        // InitCallback. When the SDK is already up, for example after a scene reload, the
        // activation is logged directly.
        if (!Facebook.Unity.FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            Facebook.Unity.FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            Facebook.Unity.FB.ActivateApp();
        }
    }

    // --------------------------------------------------------------------------------- 

    private void InitCallback()
    {
        if (Facebook.Unity.FB.IsInitialized)
        {
            // Signal an app activation App Event
            Facebook.Unity.FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
    }

	// --------------------------------------------------------------------------------- 

	public static void LogPurchase(string _id, string _currency, float _amount)
	{
		// Amount and currency go to the SDK unchanged; the item id travels in the parameter
		// dictionary under the key id.
		System.Collections.Generic.Dictionary<string, object> AppParams = new System.Collections.Generic.Dictionary<string, object>();
		AppParams["id"] = _id;
		Facebook.Unity.FB.LogPurchase( _amount, _currency, AppParams);
	}
}
