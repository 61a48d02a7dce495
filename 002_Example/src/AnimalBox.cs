using UnityEngine;

/// <summary>
/// A box holding at most one animal. It gets dirtier (0 clean, 1 dirty) while an animal is in it.
/// </summary>
public class AnimalBox : MonoBehaviour {
	public Animal	animal;
	public float	dirt;
	public float	dirtPerSecond = 0.005f;

	void Update() {
		if (animal != null) {
			dirt = Mathf.Min(1f, dirt + dirtPerSecond * Time.deltaTime);
		}
	}

	public void AutoClean() {
		dirt = 0f;
		Debug.Log("box cleaned: " + gameObject.name);
	}
}
