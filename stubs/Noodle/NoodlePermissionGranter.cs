// Stand-in for the NoodlePermissionGranter Android permission plug-in: prints the phone's permission request; the
// answer comes back as a message to a GameObject, as the phone sends it.
using System;
using UnityEngine;

public static class NoodlePermissionGranter {
	public static event Action<bool> PermissionRequestCallback;

	public static void GrantPermission() {
		if (GameObject.Find("NoodlePermissionGranter") == null)
			new GameObject("NoodlePermissionGranter").AddComponent<Receiver>();
		Debug.Log("NoodlePermissionGranter: the phone asks for the permission; answer by sending permissionRequestCallbackInternal \"true\" or \"false\" to NoodlePermissionGranter");
	}

	/// <summary>
	/// Takes the phone's answer ("true" / "false").
	/// </summary>
	class Receiver : MonoBehaviour {
		void permissionRequestCallbackInternal(string _message) {
			PermissionRequestCallback?.Invoke(_message == "true");
		}
	}
}
