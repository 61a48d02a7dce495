/*
 * Badge counter showing how many decoration items exist beyond the saved numKnownDecoItems,
 * refreshed at Start and again at the end of the frame after each enable.
 */
using System.Collections;
using UnityEngine;


public class DecoReadCounter : ReadCounter
{
	protected void OnEnable()
	{
        StartCoroutine(OnEnableDelayed());
	}

    IEnumerator OnEnableDelayed()
    {
        yield return new WaitForEndOfFrame();
        UpdateCounterValue();
    }

    protected void Start()
	{
        UpdateCounterValue();
	}

	protected override int GetCount ()
	{
		int read = Game.GetSaveData().numKnownDecoItems;
		int num = DecorationManager.GetItemCount();
		
		// For example, 12 items with 9 known gives 3.
		int cnt = num - read;
		
		Debug.Log("deco read counter count: " + cnt);
		
		return cnt;
	}
}
