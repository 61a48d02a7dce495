using UnityEngine;

public static class FranksUtils {
	/// <summary>
	/// the finger (first touch, else the mouse) in screen pixels, as of the last UpdateFingerPos
	/// </summary>
	public static Vector2 fingerPos;

	/// <summary>
	/// sets the object and every object below it, inactive ones included
	/// </summary>
	public static void SetActiveRecursively(GameObject _obj, bool _active) {
		_obj.SetActive(_active);
		Transform t = _obj.transform;
		for (int i = 0; i < t.childCount; ++i) {
			SetActiveRecursively(t.GetChild(i).gameObject, _active);
		}
	}

	public static void UpdateFingerPos() {
		if (Input.touches.Length > 0) {
			fingerPos = Input.touches[0].position;
		} else {
			fingerPos = Input.mousePosition;
		}
	}
}
