/*
 * Shows the swipe button only when the camera rests on a target with SwipeBehaviorZoomTo and is
 * not fading. Pressing the up button, or calling DoSwipe, sets that component's direction and
 * calls its OnGetFocus.
 */
using UnityEngine;

public class SwipeButtons : MonoBehaviour
{
	public UIButton		up;
	
	CameraTarget		target;

	protected void Awake()
	{
		SetButtonsActive(false);
	}

	protected void OnEnable()
	{
		target = null;
	}

	protected void Update()
	{
		if(CameraControl.GetInstance().currentTarget == null || !CameraControl.GetInstance().IsAtTarget(CameraControl.GetInstance().currentTarget))
		{
			SetButtonsActive(false);
			return;
		}

		// target caches the last evaluated target, so the check runs once per new target; OnEnable
		// clears it to force a fresh check.
		if(target == CameraControl.GetInstance().currentTarget)
			return;

		target = CameraControl.GetInstance().currentTarget;

		SwipeBehaviorZoomTo swipe = CameraControl.GetInstance().currentTarget.gameObject.GetComponent<SwipeBehaviorZoomTo>();
		bool valid = (swipe != null && !CameraControl.GetInstance().IsFading());
		SetButtonsActive(valid);
	}

	public void OnSwipe(EventInfo _info)
	{
		UIButton b = _info.caller.gameObject.GetComponent<UIButton>();
		if(b == up)
		{
			DoSwipe(FingerGestures.SwipeDirection.Up);
		}
	}

	public static bool DoSwipe(FingerGestures.SwipeDirection _direction)
	{
		if(CameraControl.GetInstance().currentTarget != null && CameraControl.GetInstance().IsAtTarget(CameraControl.GetInstance().currentTarget))
		{
			SwipeBehaviorZoomTo swipe = CameraControl.GetInstance().currentTarget.gameObject.GetComponent<SwipeBehaviorZoomTo>();

			if(swipe != null)
			{
				swipe.direction = _direction;
				swipe.OnGetFocus();
				return true;
			}
		}
		return false;
	}

	void SetButtonsActive(bool _active)
	{
		// Children get the requested state but the root stays active, so this Update keeps running
		// while the button is hidden.
		TeldeTia.SetActiveRecursively(gameObject, _active);
		gameObject.SetActive(true);
	}
}
