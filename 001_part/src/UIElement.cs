using UnityEngine;

/// <summary>
/// base of every ui element: a rect in unscaled ui units, origin bottom-left, relative to the parent ui element.
/// </summary>
public class UIElement : MonoBehaviour {
	public Vector2 position;
	/// <summary>
	/// added to position; used by list rows and animations
	/// </summary>
	public Vector2 offset;
	public Vector2 size;

	/// <summary>
	/// position and offset of this element and of every ui element above it, with the size, in screen pixels.
	/// </summary>
	public Rect GetScreenRect() {
		Vector2 p = position + offset;
		for (Transform t = transform.parent; t != null; t = t.parent) {
			UIElement e = t.GetComponent<UIElement>();
			if (e != null) {
				p += e.position + e.offset;
			}
		}
		return UIScaleManager.ApplyScaleInfo(new Rect(p.x, p.y, size.x, size.y));
	}
}
