using UnityEngine;

/// <summary>
/// a badge that shows a count; hidden at zero or below.
/// </summary>
public abstract class ReadCounter : MonoBehaviour {
	public UIElement bg;
	public UITextField txt;

	protected abstract int GetCount();

	public void UpdateCounterValue() {
		int count = GetCount();
		txt.SetText(count.ToString());
		bool visible = count > 0;
		bg.enabled = visible;
		txt.enabled = visible;
		txt.gameObject.SetActive(visible);
	}
}
