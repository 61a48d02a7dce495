using UnityEngine;

/// <summary>
/// Shows newsText, when there is any, over the hidden game UI. Kept inactive in the scene; its
/// close button sends OnClose.
/// </summary>
public class NewsPopup : MonoBehaviour
{
	public string		newsText;
	public UITextField	text;

	private OnNewsPopupHideDelegate hideCallback;

	/// <summary>
	/// Returns false, showing nothing, when there is no news.
	/// </summary>
	public bool Show(OnNewsPopupHideDelegate _hideCallback)
	{
		if (string.IsNullOrEmpty(newsText)) {
			return false;
		}
		hideCallback = _hideCallback;
		FranksUtils.SetActiveRecursively(gameObject, true);
		text.SetText(newsText);
		return true;
	}

	public void OnClose(EventInfo _info)
	{
		FranksUtils.SetActiveRecursively(gameObject, false);
		hideCallback();
	}
}
