using UnityEngine;

/// <summary>
/// Keeps its object inactive when a recursive activation of a parent switches it on, unless it is
/// set really active.
/// </summary>
public class StayInactive : MonoBehaviour
{
	private bool reallyActive;

	void OnEnable()
	{
		if (!reallyActive) {
			gameObject.SetActive(false);
		}
	}

	public void SetReallyActive(bool _active)
	{
		reallyActive = _active;
		gameObject.SetActive(_active);
	}
}
