using UnityEngine;

/// <summary>
/// all the camera movement logic resides here. 
/// </summary>
[RequireComponent(typeof(CameraControl))]
public class CameraMove : MonoBehaviour, IFocusHandler {

	/// <summary>
	/// change this to control move sensitivity
	/// </summary>
	public float moveSensitivity = 20f;
	
	/// <summary>
	/// (-1, -1) means there is no previous position. The next delta is then zero.
	/// </summary>
	private Vector2 oldPos = new Vector2(-1, -1);
	
	private Vector3 lastDelta = Vector3.zero;
	
	/// <summary>
	/// change this to control how much intertia the delta has after release, how fast it fades out
	/// </summary>
	public float fadeoutIntensity = 0.9f;

	/// <summary>
	/// smallest movement delta; below it the remaining inertia is stopped.
	/// </summary>
	public float minMovement = 0.01f;

	/// <summary>
	/// controls the speed of zooming
	/// </summary>
	public float zoomSensitivity = 4f;

	public float minHeight = 4f;

	public float maxHeight = 13f;

	/// <summary>
	/// how much zoom affects movement speed. 0 = no effect, 1 = maximum
	/// </summary>
	public float zoomMovementScale = .2f;

	private CameraControl camControl;
	private bool isActive;

	/// <summary>
	/// specifies the area in which the camera can move (= camera "position room")
	/// </summary>
	public BoxCollider cameraArea;

 	private float zoom;
	private float zoomPercent;

	public void Start() {
		instance = this;
		camControl = GetComponent<CameraControl>();
        
	}

    private static CameraMove instance;
    public static CameraMove GetInstance() {
        return instance;
    }

	public void ResetDelta() {
		lastDelta = Vector3.zero;
	}

	public void EndDrag() {
		ReleaseFocus();
		oldPos = new Vector2(-1,-1);
	}

	public void OnEnable()
	{
		// listen to some events
		FingerGestures.OnFingerDragBegin += OnDragStart;
		FingerGestures.OnFingerUp += OnFingerUp;
		FingerGestures.OnPinchBegin += OnZoomStart;
		FingerGestures.OnPinchMove += OnZoom;
		FingerGestures.OnPinchEnd += OnZoomEnd;
	}

	public void OnDisable()
	{
		// stop listening to events
		FingerGestures.OnFingerDragBegin -= OnDragStart;
		FingerGestures.OnFingerUp -= OnFingerUp;
		FingerGestures.OnPinchBegin -= OnZoomStart;
		FingerGestures.OnPinchMove -= OnZoom;
		FingerGestures.OnPinchEnd -= OnZoomEnd;

		ResetDelta();
	}

	/// <summary>
	/// does drag begin, ask for focus
	/// </summary>
	/// <param name="fingerIndex">Finger index.</param>
	/// <param name="fingerPos">Finger position.</param>
	/// <param name="startPos">Start position.</param>
	public void OnDragStart(int _fingerIndex, Vector2 _fingerPos, Vector2 _startPos) {
		AskForFocus();
	}

	private void AskForFocus() {
		// dragging only works in overview
		if (camControl.IsInOverview()) {
			FocusManager.RequestFocus(this, FocusPriority.CameraMovement);
		}
	}

	private void ReleaseFocus() {
		if (isActive) {
			FocusManager.ReleaseFocus(this);
		}
		isActive = false;
	}

	public void OnGetFocus() {
		isActive = true;
	}

	public void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown){
		EndDrag();
	}

	public void Update(){

		// update the delta each frame when not dragging but delta is still present
		if(!isActive){
			// The decay is scaled to a 30 fps baseline. With 0.9, each 30 fps frame keeps 90 % of
			// the motion, and at 60 fps each frame keeps 95 %.
			float fps = 30;
			float shiftAtSpeed = Time.deltaTime * fps * Time.timeScale;
			float diff = (1-(1-fadeoutIntensity)*shiftAtSpeed);
			lastDelta *= diff;
			if (lastDelta.sqrMagnitude < minMovement * minMovement) {
				lastDelta = Vector3.zero;
			} else {
				ApplyDelta(lastDelta);
			}
		}

		// update delta when draagging
		else{
			Vector2 d = GetMovementDelta();
            // update zoom percent
            zoomPercent = UpdateZoomPercent();
            d *= -moveSensitivity;

            // At minimum height the drag speed is 0.2 times the base, and at maximum height it is
            // 1.2 times the base.
            d *= (zoomPercent + zoomMovementScale);

			Vector3 delta = Camera.main.ScreenToViewportPoint(d);
            
			// The screen y axis maps to world z. The pinch zoom goes on world y and is used up in
			// this frame.
			delta.z = delta.y;
			delta.y = zoom;
			zoom = 0f;
			// Returning here leaves lastDelta unchanged.
			if (delta == Vector3.zero) {
				return;
			}
			// delta is applied relative to camera rotation
			Quaternion q = Quaternion.identity;
			Vector3 qv = q.eulerAngles;
			qv.y = Camera.main.transform.rotation.eulerAngles.y;
			q.eulerAngles = qv;
			delta = q *  delta;
			lastDelta = delta;
			ApplyDelta(delta);
		}
	}

	/// <summary>
	/// applies a certain translation delta to camera's move target.
	/// </summary>
	/// <param name="_delta">Delta.</param>
	private void ApplyDelta(Vector3 _delta) {
		if (cameraArea == null || camControl.moveTarget == null) {
			return;
		}
		Transform t = camControl.moveTarget.gameObject.transform;
		t.Translate(_delta);
		// The position is clamped into the area box, then the height is clamped separately between
		// minHeight and maxHeight.
		t.position = cameraArea.ClosestPointOnBounds(t.position);
		Vector3 p = t.position;
        p.y = Mathf.Clamp(p.y, minHeight, maxHeight);
		t.position = p;
	}

	private Vector2 GetMovementDelta() {
		// mouse based movement
		if(Input.GetMouseButton(0)){
			return GetDelta((int)Input.mousePosition.x, (int)Input.mousePosition.y);
		}

		// else touch-based movement
		else{
			// Uses the first touch that is still active.
			foreach(Touch touch in Input.touches){
				if(touch.phase!=TouchPhase.Ended && touch.phase!=TouchPhase.Canceled){
					return GetDelta((int)touch.position.x, (int)touch.position.y);
				}
			}
		}
		return new Vector2(0, 0);
	}

	private Vector2 GetDelta(int newx, int newy)
	{
		Vector2 curPos = new Vector2(newx, newy);
		if (oldPos.x == -1 && oldPos.y == -1) {
			oldPos = curPos;
			return new Vector2(0,0);
		}
		Vector2 delta = curPos - oldPos;
		oldPos = curPos;
		return delta;
	}

	private void OnZoomStart(Vector2 _fingerPos1, Vector2 _fingerPos2) {
		AskForFocus();
	}

	private void OnZoom(Vector2 _fingerPos1, Vector2 _fingerPos2, float _delta) {
		if (isActive) {
			// The pinch amount is made relative to the screen width. Spreading the fingers gives a
			// negative zoom, which moves the camera down.
			float deltaFactor = -_delta / Screen.width;
			zoom = deltaFactor * zoomSensitivity;
		} else {
			zoom = 0f;
		}
	}

	private void OnZoomEnd(Vector2 _fingerPos1, Vector2 _fingerPos2) {
		ReleaseFocus();
		zoom = 0f;
	}

	/// <summary>
    /// between 0 and 1: 0 = smallest distance
    /// </summary>
    /// <returns>zoom percentage</returns>
    float UpdateZoomPercent()
    {
        Transform t = camControl.moveTarget.gameObject.transform;
		// For example, with heights 4 to 13, y = 8.5 gives 0.5. The result can fall outside 0..1
		// before ApplyDelta clamps the height.
		return (t.position.y - minHeight) / (maxHeight - minHeight);
    }
	
	public float GetZoomPercent(){
		return zoomPercent;
	}
}
