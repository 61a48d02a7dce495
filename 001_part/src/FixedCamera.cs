/*
 * Switches the camera to or away from this object's CameraTarget. Smooth, AnimateNatural and Fade
 * all use CameraControl's faded SetTarget or Overview. NoFade jumps instantly, to this target on
 * Activate or to the move target on Deactivate.
 */
using UnityEngine;

[RequireComponent(typeof(CameraTarget))]
public class FixedCamera : MonoBehaviour {
	public void Activate(FixedCameraTransition _transition) {
		switch (_transition) {
			case FixedCameraTransition.Smooth:
			case FixedCameraTransition.AnimateNatural:
			case FixedCameraTransition.Fade: {
				CameraControl.GetInstance().SetTarget(gameObject);
				break;
			}
			case FixedCameraTransition.NoFade: {
				CameraTarget ct = gameObject.GetComponent<CameraTarget>();
				CameraControl.GetInstance().InstantlySetTarget(ct);
				break;
			}
		}
	}
	
	public void Deactivate(FixedCameraTransition _transition) {
		switch (_transition) {
			case FixedCameraTransition.Smooth:
			case FixedCameraTransition.AnimateNatural:
			case FixedCameraTransition.Fade: {
				CameraControl.GetInstance().Overview();
				break;
			}
			case FixedCameraTransition.NoFade: {
				CameraControl.GetInstance().InstantlySetTarget(CameraControl.GetInstance().moveTarget);
				break;
			}
		}
	}
}
