using UnityEngine;

/// <summary>
/// sets the position and rotation of camera gameobject to of its targets. 
/// </summary>
public class CameraControl : MonoBehaviour {
	public float defaultFadeSpeed = 6f;
	private CameraTarget defaultTarget;
	public CameraTarget moveTarget;
	public CameraTarget currentTarget;
	public CameraTarget nextTarget;
	public CameraTarget tempTarget;
	private float distanceMultiplier;
	private float fadeCurrent;
	public bool useSlowerFadeSpeedIfAmbiguous;

	/// <summary>
	/// The instance is set in the constructor so that Awake can already use it through
	/// CreateTargetAt.
	/// </summary>
	public CameraControl() {
		instance = this;
	}

	void OnDestroy() {
		instance = null;
	}

	void Awake() {
		// All three helper targets start at the camera's own transform. The camera then begins in
		// overview on moveTarget.
		defaultTarget = CreateTargetAt(instance.transform, "CameraDefaultTarget");
		moveTarget = CreateTargetAt(instance.transform, "CameraMoveTarget");
		tempTarget= CreateTargetAt(instance.transform, "TempTarget");
		ApplyTarget(moveTarget);
	}

	void Update(){
		// if no next target, update current position, no fading
		if (nextTarget == null) {
			transform.position = currentTarget.GetPosition();
		}
		// otherwise fade fadeCurrent from current to next
		else {
			// if fading is done, apply next target and return
			if (fadeCurrent >= 1f) {
				ApplyTarget(nextTarget);
				return;
			}
			float fadeSpeed = GetFadeSpeed();
			// Speed is divided by the square root of the distance. With speed 6 and a distance of
			// 16, fadeCurrent grows by 1.5 per second, so the fade takes about 0.67 s.
			fadeCurrent += (fadeSpeed / distanceMultiplier) * Time.deltaTime;
			fadeCurrent = Mathf.Clamp01(fadeCurrent);
			Vector3 from = currentTarget.GetPosition();
			Vector3 to = nextTarget.GetPosition();
			Vector3 pos = Vector3.Lerp(from, to, fadeCurrent);
			Quaternion rotFrom = Quaternion.Euler(currentTarget.GetRotation());
			Quaternion rotTo = Quaternion.Euler(nextTarget.GetRotation());
			Quaternion rot = Quaternion.Lerp(rotFrom, rotTo, fadeCurrent);
			transform.position = pos;
			transform.rotation = rot;
		}
	}

	/// <summary>
	/// A value of -1 means the speed is unset. If both speeds are set, the flag chooses the smaller
	/// or the larger one.
	/// </summary>
	private float GetFadeSpeed() {
		float from = currentTarget.fadeSpeedFrom;
		float to = nextTarget.fadeSpeedTo;
		// default: both from and to are not defined = -1
		if (from == -1 && to == -1) {
			return defaultFadeSpeed;
		}
		// use only to speed 
		if (from == -1) {
			return to;
		}
		// use only from speed
		if (to == -1) {
			return from;
		}
		// if speeds are ambiguous, use the minimum?
		if (useSlowerFadeSpeedIfAmbiguous) {
			return Mathf.Min(from, to);
		}
		return Mathf.Max(from, to);
	}

	public void SetTarget(GameObject _obj) {
		// stop if already at next or current target
		if ((nextTarget != null && nextTarget.gameObject == _obj) || (currentTarget.gameObject == _obj)) {
			return;
		}
		// call messages if releasing a current target
		OnReleaseCurrentTarget();

		// if an old "nextTarget" already exists, set its transform to current
		if (fadeCurrent > 0f) {
			UseTempTargetNow();
			fadeCurrent = 0f;
		}

		CameraTarget newTarget = _obj.GetComponent<CameraTarget>();
		if (newTarget == null) {
			// If the object has no CameraTarget, OnTargetLost has already been sent but the
			// targets stay as they were.
			return;
		}
		print("new camera target: " + newTarget);
		// set new values
		nextTarget = newTarget;
		// calculate the speed-multiplier (distance influences the speed, so our camera march in a unified speed).
		Transform t1 = currentTarget.gameObject.transform;
		Transform t2 = nextTarget.gameObject.transform;
		// If the two targets are at the same position this is 0, and the division in Update
		// produces infinity, which clamps to an instant jump.
		distanceMultiplier = Mathf.Sqrt(Vector3.Distance(t1.position, t2.position));
	}

	public void Overview() {
		if (moveTarget != null) {
			SetTarget(moveTarget.gameObject);
		}
	}

	public bool IsInOverview() {
		return IsAtTarget(moveTarget);
	}

	public bool IsAtTarget(CameraTarget _target) {
		// Counts as at the target only while no fade has started.
		return currentTarget == _target && fadeCurrent <= 0f;
	}

	/// <summary>
	/// Returns a value from 0 to 1 for how close the camera is to overview. The value follows the
	/// fade in both directions.
	/// </summary>
	public float GetOverviewFactor() {
		// is in overview mode -> 1
		if (IsInOverview()) {
			return 1f;
		}
		// is fading towards overview, goal factor
		if (nextTarget == moveTarget) {
			return fadeCurrent;
		}
		// is fading from overview, inverse factor
		if (currentTarget == moveTarget) {
			return 1 - fadeCurrent;
		}
		// not near overview, zero
		return 0;
	}

	private void ApplyTarget(CameraTarget _target) {
		print("applying target: " + _target.gameObject);
		currentTarget = _target;
		nextTarget = null;
		fadeCurrent = 0f;
		transform.position = _target.GetPosition();
		transform.eulerAngles = _target.GetRotation();
		currentTarget.SendMessage("OnIsTarget", SendMessageOptions.DontRequireReceiver);
	}
	
	public void InstantlySetTarget(CameraTarget _target) {
		OnReleaseCurrentTarget();
		ApplyTarget(_target);
	}

	/// <summary>
	/// returns true if camera is currently fading to a new target
	/// </summary>
	/// <returns><c>true</c>, if fading was ised, <c>false</c> otherwise.</returns>
	public bool IsFading() {
		// Also true once the fade has reached 1 but has not yet been applied.
		return fadeCurrent != 0f;
	}
	
	/// <summary>
	/// instantly changes to new target. hack
	/// </summary>
	public void SkipFade() {
		if (nextTarget != null) {
			ApplyTarget(nextTarget);
		} else {
			Debug.LogWarning("skip fade cannot be done without next target");
		}
	}

	/// <summary>
	/// moves move target to default target
	/// </summary>
	public void ResetMoveTarget() {
		MoveMoveTargetTo(defaultTarget);
	}

	/// <summary>
	/// moves move target to transform.
	/// </summary>
	/// <param name="_target">Target.</param>
	public void MoveMoveTargetTo(CameraTarget _target) {
		// Copies the rotation and offset too, not only the position.
		moveTarget.rotation = _target.rotation;
		moveTarget.offset = _target.offset;
		moveTarget.transform.position = _target.transform.position;
	}

	// util methods

	private static CameraTarget CreateTargetAt(Transform _transform, string _name) {
		GameObject go = new GameObject();
		go.name = _name;
		CameraTarget ct = go.AddComponent<CameraTarget>();
		MoveTargetToTransform(ct, _transform);
		// New targets become siblings of the camera, so they are not moved along with it.
		ct.transform.parent = instance.transform.parent;
		return ct;
	}

	private static void MoveTargetToTransform(CameraTarget _target, Transform _transform) {
		_target.gameObject.transform.position = _transform.position;
		_target.offset = Vector3.zero;
		_target.rotation = _transform.eulerAngles;
	}

	private void OnReleaseCurrentTarget() {
		if(currentTarget != null){
			currentTarget.SendMessage("OnTargetLost", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void UseTempTargetNow() {
		MoveTargetToTransform(tempTarget, instance.transform);
		// The temporary target keeps the fade speeds of the target it replaces.
		tempTarget.fadeSpeedTo = currentTarget.fadeSpeedTo;
		tempTarget.fadeSpeedFrom = currentTarget.fadeSpeedFrom;
		currentTarget = tempTarget;
	}

	private static CameraControl instance;
	public static CameraControl GetInstance() {
		return instance;
	}
}
