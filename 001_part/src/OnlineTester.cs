/*
 * Tracks whether the device has any network reachability and tells registered listeners when that
 * changes. Start keeps the object alive across scenes and takes a first reading without calling
 * listeners. Update then polls every frame and calls each listener with the new state only when
 * the state changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnlineTester : MonoBehaviour {

    public static bool online { get; protected set; }

	private static OnlineTester instance;
	private List<OnlineStateChangeDelegate> callbacks;
	public bool editorOnline;

    void Awake()
    {
		instance = this;
    }

    void	Start()
    {
		callbacks = new List<OnlineStateChangeDelegate>();
		DontDestroyOnLoad(gameObject);
        CheckOnline(false);
    }

    void	Update()
    {
        CheckOnline(true);
    }

	/// <summary>
	/// Listeners can only be added after Start has run, because the list is created there.
	/// </summary>
	public static void AddCallback( OnlineStateChangeDelegate _callback)
	{
		instance.callbacks.Add( _callback);
	}

	public static void RemoveCallback( OnlineStateChangeDelegate _callback)
	{
		instance.callbacks.Remove( _callback);
	}

    void CheckOnline(bool _callbacks)
    {
        bool wasOnline = online;
        // Any reachability other than NotReachable, whether carrier or local network, counts as
        // online.
        online = !(UnityEngine.NetworkReachability.NotReachable == Application.internetReachability);

        if (wasOnline != online)
        {
            Debug.Log(online ? "OnlineTester: now online" : "OnlineTester: now offline");

			if( _callbacks)
			{
	            for (int i=0; i < callbacks.Count; i++)
	            {
					callbacks[i]( online);
	            }
	        }
        }
    }
}
