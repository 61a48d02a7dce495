/*
 * Badge showing the store's numItemsAvailable. Enabling resets count and hides the badge. It then
 * refreshes at Start, at the end of the frame, and one minute after every refresh. The badge is
 * visible only while the count is above zero.
 */
using System.Collections;

using UnityEngine;

using Store;


public class StoreReadCounter : MonoBehaviour
{
	public UIElement		bg;
	public UITextField		txt;

	int						count;

	protected void OnEnable()
	{
		// With count at 0, a refresh that also reads 0 redraws nothing and leaves the badge
		// hidden.
		count = 0;
        SetVisible(false);
        StartCoroutine(OnEnableDelayed());
	}

    System.Collections.IEnumerator OnEnableDelayed()
    {
        yield return new WaitForEndOfFrame();
        UpdateCounterValue();
    }

    public System.Collections.IEnumerator UpdateAfterMinute()
    {
        yield return new WaitForSeconds(60);
        UpdateCounterValue();
    }

	protected void Start()
	{
        UpdateCounterValue();
	}

	public void UpdateCounterValue()
	{
		int c = IngameStore.numItemsAvailable;
		// Each call schedules the next one, so refreshes repeat every minute while the object runs
		// coroutines.
		StartCoroutine(UpdateAfterMinute());
		// Unchanged count means no redraw.
		if (c == count)
			return;
		
		count = c;
		
		txt.SetText(count.ToString());
		SetVisible( (count > 0) );
		Debug.Log("StoreReadCounter: UpdateCounterValue");
	}
	
	protected void SetVisible(bool _visible)
	{
		bg.enabled = _visible;
		bg.GetComponent<GUITexture>().enabled = _visible;
		txt.enabled = _visible;
		GUIText guiText = txt.GetComponent<GUIText>();
		if (guiText != null) {
			guiText.enabled = _visible;
		}
		txt.gameObject.SetActive(_visible);
	}
	
}
