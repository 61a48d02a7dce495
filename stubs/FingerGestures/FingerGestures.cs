// Stand-in for the FingerGestures input library: reads UnityEngine.Input each frame and raises its static events.
using System;
using UnityEngine;

/// <summary>
/// Finger 0 is the mouse (button 0) or the first touch; two touches make a pinch.
/// </summary>
public class FingerGestures : MonoBehaviour {
	public enum SwipeDirection { Up, Down, Left, Right }

	public static event Action<int, Vector2> OnFingerDown;
	public static event Action<int, Vector2, float> OnFingerUp;
	public static event Action<int, Vector2, Vector2> OnFingerDragBegin;
	public static event Action<Vector2, Vector2> OnPinchBegin;
	public static event Action<Vector2, Vector2, float> OnPinchMove;
	public static event Action<Vector2, Vector2> OnPinchEnd;

	const float dragDistance = 5f;
	bool down, byTouch, dragging, pinching;
	Vector2 startPos, lastPos, pinch1, pinch2;
	float downTime;

	void Update() {
		Touch[] touches = Input.touches;
		bool touch = touches.Length > 0;
		bool held = touch ? Active(touches[0]) : Input.GetMouseButton(0);
		// a touch that vanished without an Ended phase ends where it was last seen
		Vector2 pos = touch ? touches[0].position : byTouch ? lastPos : (Vector2)Input.mousePosition;
		if (held && !down) {
			down = true;
			byTouch = touch;
			dragging = false;
			startPos = pos;
			downTime = Time.time;
			OnFingerDown?.Invoke(0, pos);
		} else if (held && !dragging && (pos - startPos).magnitude > dragDistance) {
			dragging = true;
			OnFingerDragBegin?.Invoke(0, pos, startPos);
		} else if (!held && down) {
			down = false;
			OnFingerUp?.Invoke(0, pos, Time.time - downTime);
		}
		lastPos = pos;

		bool pinch = touches.Length > 1 && Active(touches[0]) && Active(touches[1]);
		if (pinch) {
			Vector2 a = touches[0].position, b = touches[1].position;
			float delta = Vector2.Distance(a, b) - Vector2.Distance(pinch1, pinch2);
			if (!pinching)
				OnPinchBegin?.Invoke(a, b);
			else if (delta != 0)
				OnPinchMove?.Invoke(a, b, delta);
			pinch1 = a;
			pinch2 = b;
		} else if (pinching) {
			OnPinchEnd?.Invoke(pinch1, pinch2);
		}
		pinching = pinch;
	}

	static bool Active(Touch _touch) {
		return _touch.phase != TouchPhase.Ended && _touch.phase != TouchPhase.Canceled;
	}
}
