/*
 * When the target is lost, shows an interstitial only if showIntertitialOnLeave is set.
 */
using UnityEngine;

public class Recycler : MonoBehaviour {
	
	public bool showIntertitialOnLeave = false;

	public void OnTargetLost()
	{
		if (showIntertitialOnLeave)
			IronSourceWrapper.ShowIntertitial();
	}
}
