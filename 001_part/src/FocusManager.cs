using UnityEngine;

/// <summary>
/// decides who reacts to the finger. One handler holds the focus at a time; the requests of a frame are settled
/// once in LateUpdate and the highest priority wins. Nothing is granted while locked, while the finger is on a
/// blocking rect or was on one since it went down (also when that rect closed on the tap), or while another
/// handler holds the focus.
/// </summary>
public class FocusManager : MonoBehaviour {
	private static IFocusHandler current;
	private static IFocusHandler requested;
	private static FocusPriority requestedPriority;
	private static bool locked;
	private static bool fingerBlocked;

	void Awake() {
		current = null;
		requested = null;
		locked = false;
		fingerBlocked = false;
	}

	public static void RequestFocus(IFocusHandler _handler, FocusPriority _priority) {
		if (requested == null || _priority > requestedPriority) {
			requested = _handler;
			requestedPriority = _priority;
		}
	}

	public static void ReleaseFocus(IFocusHandler _handler) {
		if (current == _handler) {
			current = null;
		}
	}

	public static void SetLocked(bool _locked) {
		locked = _locked;
	}

	void LateUpdate() {
		IFocusHandler winner = requested;
		requested = null;
		bool blocked = fingerBlocked || UIBlockingRect.IsFingerOnBlockingRect();
		fingerBlocked = blocked && (Input.GetMouseButton(0) || Input.touches.Length > 0);
		if (winner == null || locked || current != null || blocked) {
			return;
		}
		current = winner;
		current.OnGetFocus();
	}
}
