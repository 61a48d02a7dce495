/*
 * Shows how many ids are in the achievement system's fulfilledIds list, optionally rerunning the
 * achievement check first. The refresh on enable waits until the end of the frame.
 */
using UnityEngine;
using System.Collections;

public class AchievementReadCounter : ReadCounter {
	public bool updateAchievementsWhenUpdatingCount;

	protected void OnEnable() {
		StartCoroutine(OnEnableDelayed());
	}

	IEnumerator OnEnableDelayed() {
		yield return new WaitForEndOfFrame();
		UpdateCounterValue();
	}

	protected override int GetCount() {
		AchievementSystem system = AchievementSystem.GetInstance();
		if (updateAchievementsWhenUpdatingCount) {
			system.UpdateAchievements();
		}
		int count = system.fulfilledIds.Count;
		Debug.Log("achievement read counter: " + count);
		return count;
	}
}
