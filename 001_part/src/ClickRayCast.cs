/*
 * Turns first-finger taps into clicks on scene objects. Finger down records the object under the
 * point and the screen position. On finger up, if the finger stayed within a screen-scaled
 * distance and the same object is still under it, that object gets OnUserClick; otherwise
 * OnNothingClicked runs. The down object and the last hit are static, so all instances share them.
 */
using UnityEngine;

public class ClickRayCast : MonoBehaviour {
	#region FINGER GESTURES

	/// <summary>
	/// Pixel tolerance for a screen 1024 wide. OnFingerUp scales it by Screen.width / 1024, so on a
	/// screen 2048 wide the finger may move 32 pixels.
	/// </summary>
	private static float MAX_MOVE_DIST = 16;

	private static GameObject downObject;
	private static Vector2 downScreenPos;
	private static RaycastHit hitInfo;

	public void OnEnable()
	{
		// listen to some events
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnFingerUp += OnFingerUp;
	}
	
	public void OnDisable()
	{
		// stop listening to events
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnFingerUp -= OnFingerUp;
	}

	private void OnFingerDown(int fingerIndex, Vector2 fingerPos) {
		if (fingerIndex != 0) {
			Debug.Log("wrong finger down in click raycast (only first finger is allowed)");
			return;
		}
		downObject = GetObjectUnderPoint(fingerPos.x, fingerPos.y);
		downScreenPos = fingerPos;
	}
	
	private void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		if (fingerIndex != 0) {
			Debug.Log("wrong finger up (only the first finger is allowed)");
			return;
		}
		// click finger is moved too far, no action
		Vector2 delta = fingerPos - downScreenPos;
		float maxDist = Screen.width / 1024f * MAX_MOVE_DIST;
		// Comparing squared lengths avoids a square root.
		if (delta.sqrMagnitude > maxDist * maxDist) {
			return;
		}
		GameObject obj = GetObjectUnderPoint(fingerPos.x, fingerPos.y);
		if(downObject != null && obj == downObject) {
			OnObjectActivated(obj);
		}
		else {
			OnNothingClicked();	
		}
	}
	#endregion

	protected virtual void OnObjectActivated(GameObject _obj) {
		Debug.Log("clicked object: " + _obj);
		_obj.SendMessage("OnUserClick", SendMessageOptions.DontRequireReceiver);
	}

	protected virtual void OnNothingClicked() {
		Debug.Log("nothing clicked");
	}

	public static GameObject GetObjectUnderPoint(float _x, float _y) {
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(_x, _y, 0));
		float rayLength = 100;
		// Only layer 8 is tested, up to 100 units along the ray.
		int layerFilter = 1 << 8;
		bool isHit = Physics.Raycast(ray, out hitInfo, rayLength, layerFilter);
		if (isHit) {
			GameObject hitObj = hitInfo.collider.gameObject;
			if (hitObj != null) {
				// Returns the parent of the collider's object, so the collider is expected to sit
				// on a child of the clickable object. The static hitInfo is overwritten by every
				// call, including the finger-up check.
				return hitObj.transform.parent.gameObject;
			}
		}
		return null;
	}

	public static GameObject GetDownObject() {
		return downObject;
	}

	public static RaycastHit GetHitInfo() {
		return hitInfo;
	}
}
