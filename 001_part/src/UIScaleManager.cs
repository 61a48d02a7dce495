using UnityEngine;

/// <summary>
/// the ui is laid out in unscaled units on a 1024 wide screen; this converts between those units and screen pixels.
/// </summary>
public static class UIScaleManager {
	public static float scale {
		get { return Screen.width / 1024f; }
	}

	/// <summary>
	/// unscaled ui units to screen pixels
	/// </summary>
	public static Rect ApplyScaleInfo(Rect _rect) {
		float s = scale;
		return new Rect(_rect.x * s, _rect.y * s, _rect.width * s, _rect.height * s);
	}

	/// <summary>
	/// screen pixels to unscaled ui units
	/// </summary>
	public static Rect ReverseApplyScaleInfo(Rect _rect) {
		float s = scale;
		return new Rect(_rect.x / s, _rect.y / s, _rect.width / s, _rect.height / s);
	}
}
