using UnityEngine;

/// <summary>
/// while enabled and active, a finger on this rect does not reach the world behind it (see FocusManager).
/// </summary>
public class UIBlockingRect : UIElement {
	/// <summary>
	/// true while the mouse is held (or released this frame) or a finger touches inside an enabled, active rect.
	/// </summary>
	public static bool IsFingerOnBlockingRect() {
		bool mouse = Input.GetMouseButton(0) || Input.GetMouseButtonUp(0);
		foreach (UIBlockingRect r in FindObjectsOfType(typeof(UIBlockingRect))) {
			if (!r.enabled || !r.gameObject.activeInHierarchy) {
				continue;
			}
			Rect screenRect = r.GetScreenRect();
			if (mouse && screenRect.Contains(Input.mousePosition)) {
				return true;
			}
			foreach (Touch t in Input.touches) {
				if (screenRect.Contains(t.position)) {
					return true;
				}
			}
		}
		return false;
	}
}
