using UnityEngine;

/// <summary>
/// a tap on the button (pressed and released inside its rect) sends its message with an EventInfo:
/// to target when set, otherwise upwards from the button.
/// </summary>
public class UIButton : UIElement {
	public GameObject target;
	public string message;

	private bool pressed;

	protected void Update() {
		if (Input.GetMouseButtonDown(0)) {
			OnFingerDown(Input.mousePosition);
		}
		if (Input.GetMouseButtonUp(0)) {
			OnFingerUp(Input.mousePosition);
		}
		foreach (Touch t in Input.touches) {
			if (t.fingerId != 0) {
				continue;
			}
			if (t.phase == TouchPhase.Began) {
				OnFingerDown(t.position);
			} else if (t.phase == TouchPhase.Ended) {
				OnFingerUp(t.position);
			}
		}
	}

	private void OnFingerDown(Vector2 _pos) {
		pressed = GetScreenRect().Contains(_pos);
	}

	private void OnFingerUp(Vector2 _pos) {
		if (pressed && GetScreenRect().Contains(_pos)) {
			Click();
		}
		pressed = false;
	}

	private void Click() {
		EventInfo info = new EventInfo();
		info.caller = this;
		if (target != null) {
			target.SendMessage(message, info);
		} else {
			gameObject.SendMessageUpwards(message, info);
		}
	}
}
