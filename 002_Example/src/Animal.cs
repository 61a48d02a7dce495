using UnityEngine;

/// <summary>
/// An animal in a box; nameText is its name label.
/// </summary>
public class Animal : MonoBehaviour {
	public AnimalType	type;
	public UITextField	nameText;
}
