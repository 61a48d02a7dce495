using UnityEngine;

/// <summary>
/// On a camera target such as an animal box: a swipe up ends the game there and leaves the target
/// back to the overview.
/// </summary>
public class SwipeBehaviorZoomTo : MonoBehaviour, IFocusHandler
{
	public FingerGestures.SwipeDirection direction;

	public void OnGetFocus()
	{
		if (direction == FingerGestures.SwipeDirection.Up) {
			MinigameManager.StopGame();
			CameraControl.GetInstance().Overview();
		}
	}
}
