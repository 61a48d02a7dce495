using UnityEngine;

/// <summary>
/// The professor in the world; nameText is his name label.
/// </summary>
public class Professor : MonoBehaviour
{
	public UITextField nameText;

	public void HideName(bool _hide)
	{
		nameText.gameObject.SetActive(!_hide);
	}
}
