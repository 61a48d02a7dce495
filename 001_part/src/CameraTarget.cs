using UnityEngine;

/// <summary>
/// a camera target holds the three areas of any camera target (movement, rotation, interaction). 
/// This component should be added to a given camera location (can for example be determined by drag and dropping a camera 
/// into the gameobject).
/// The linked camera then moves this gameobject, and all the game logic elements
/// the camera has to deal with (like movement and lookat) can be put here. even though there's still a lot of attributes
/// that should reside here but don't (like autofocus for example), using this script as a single point of camera interaction may be
/// a good idea.
/// </summary>
public class CameraTarget : MonoBehaviour {
	/// <summary>
	/// When a camera is assigned, its transform overrides the offset and rotation.
	/// </summary>
	public Camera targetCamera;
	public Vector3 rotation = new Vector3(30, 40, 0);
	public Vector3 offset = new Vector3(0f, 1f, -1f);
	public float fadeSpeedTo = -1;
	public float fadeSpeedFrom = -1;

	public Vector3 GetPosition() {
		if (targetCamera != null) {
			return targetCamera.transform.position;
		}
		// Without a camera, the position is the object's position plus the offset.
		return gameObject.transform.position + offset;
	}

	public Vector3 GetRotation() {
		if (targetCamera != null) {
			return targetCamera.transform.eulerAngles;
		}
		return rotation;
	}
}
