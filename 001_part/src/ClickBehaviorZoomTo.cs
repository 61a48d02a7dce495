/*
 * Zooms the camera to this object when it is clicked. OnUserClick requests focus, and once focus
 * is granted the object becomes the camera target and focus is released at once.
 */
using UnityEngine;

public class ClickBehaviorZoomTo : MonoBehaviour, IFocusHandler {
	public static bool isEnabled = true;
	
	public void OnUserClick() {
		if (!isEnabled) {
			Debug.LogWarning("click behavior zoom to is globally disabled! skipping...");
			return;
		}
		print("clicked on object with click behavior zoom to");
		FocusManager.RequestFocus(this, FocusPriority.InteractiveObject);
	}

	public void OnGetFocus() {
		CameraControl.GetInstance().SetTarget(gameObject);
		FocusManager.ReleaseFocus(this);
	}
}
