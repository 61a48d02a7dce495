using UnityEngine;

/// <summary>
/// slides the offset of the ui element on the same object between hiddenOffset (out of view) and zero (in view).
/// </summary>
public class UIAnimation : MonoBehaviour {
	public Vector2 hiddenOffset = new Vector2(0, -768);
	public float moveTimeSeconds = 0.3f;

	private UIElement element;
	private Vector2 from;
	private Vector2 to;
	/// <summary>
	/// 0..1 while sliding, 1 when done
	/// </summary>
	private float progress = 1f;

	/// <summary>
	/// slides in from the hidden offset
	/// </summary>
	public void Show() {
		Move(hiddenOffset, Vector2.zero);
	}

	/// <summary>
	/// slides out from where it is
	/// </summary>
	public void Hide() {
		Move(GetElement().offset, hiddenOffset);
	}

	/// <summary>
	/// stops sliding and puts the element in view at once
	/// </summary>
	public void Reset() {
		progress = 1f;
		GetElement().offset = Vector2.zero;
	}

	protected void Update() {
		if (progress >= 1f) {
			return;
		}
		progress = Mathf.Clamp01(progress + Time.deltaTime / moveTimeSeconds);
		GetElement().offset = Vector2.Lerp(from, to, progress);
	}

	private void Move(Vector2 _from, Vector2 _to) {
		from = _from;
		to = _to;
		progress = 0f;
		GetElement().offset = _from;
	}

	private UIElement GetElement() {
		if (element == null) {
			element = GetComponent<UIElement>();
		}
		return element;
	}
}
