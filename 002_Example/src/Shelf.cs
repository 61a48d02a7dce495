/*
 * Moves the first child BoxCollider by offset while the shelf is the camera target, moves it back
 * when it stops being one, and saves the game on leaving.
 */
using UnityEngine;

public class Shelf : MonoBehaviour {

	public Vector3 offset = new Vector3(0, 0, 1);
	
	bool colliderMoved = false;
	
	public void OnTargetLost()
	{
		MoveCollider(false);
		Game.Save();
	}

	public void OnIsTarget ()
	{
		MoveCollider(true);
	}
	
	void MoveCollider( bool _enabled )
    {
		// colliderMoved makes repeated calls with the same state do nothing, so the offset is
		// never added or removed twice in a row.
		if (colliderMoved == _enabled)
			return;
		
		colliderMoved = _enabled;
		
		Collider coll = (Collider) gameObject.GetComponentInChildren(typeof(BoxCollider));
		if (coll != null) {
			
			Vector3 localPos = coll.gameObject.transform.localPosition;
			
			if (_enabled) {
                localPos.x += offset.x;
                localPos.y += offset.y;
                localPos.z += offset.z;
			}
			else {
                localPos.x -= offset.x;
                localPos.y -= offset.y;
                localPos.z -= offset.z;
			}

			coll.gameObject.transform.localPosition = localPos;
		}
	}
}
