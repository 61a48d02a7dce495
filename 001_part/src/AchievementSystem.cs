using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// system that handles the logic behind an achievement. 
/// It updates all the achievement's states and keind of acts like an interface 
/// to keep native/web versions of the achievement system similar to another.
/// </summary>
public abstract class AchievementSystem : MonoBehaviour {
	public List<int> fulfilledIds;

	/// <summary>
	/// ids of achievements which have been fulfilled, but not
	/// yet claimed
	/// </summary>
	public List<int> pendingIds;
	private Achievement[] achievements;

	private static AchievementSystem instance;
	/// <summary>
	/// The instance is found once, together with its child achievements. It throws if no
	/// AchievementSystem is in the scene.
	/// </summary>
	public static AchievementSystem GetInstance() {
		if (instance == null) {
			instance = (AchievementSystem)FindObjectOfType(typeof(AchievementSystem));
			instance.achievements = instance.GetComponentsInChildren<Achievement>();
		}
		return instance;
	}

	/// <summary>
	/// iterates over all achievements once. if an achievement's state is equal or greater
	/// than Fulfilled, its id is added to the fulfilledIds list
	/// </summary>
	public virtual void UpdateAchievements() {
		// easy but hacky way to find out how many have been unlocked during this update
		// thus, have to reset fulfilledIds before calling this
		int alreadyCompleted = fulfilledIds.Count;
		// With false the coroutine never yields, so it runs to the end inside StartCoroutine.
		// Because of this the count logged below already reflects the update.
		StartCoroutine(UpdateAchievements(false));
		Debug.Log("achievements fulfilled after check without delay: " + (fulfilledIds.Count - alreadyCompleted));
	}

	/// <summary>
	/// When delayed, it waits 0.01 s after each achievement to spread the work over frames.
	/// </summary>
	public virtual IEnumerator UpdateAchievements(bool _delayed) {
		float startTime = Time.realtimeSinceStartup;
		float totalTime = 0;
		List<int> fulfilled = new List<int>();
		for (int i = 0; i < achievements.Length; ++i) {
			startTime = Time.realtimeSinceStartup;
			Achievement a = achievements[i];
			a.Init();
			// is fulfilled?
			if (a.CalculateCurrentState() == AchievementState.Fulfilled) {
				// An id is added to pendingIds only once, and only if it was not already
				// fulfilled.
				if (!fulfilledIds.Contains(a.id) && !pendingIds.Contains(a.id)) {
					Debug.Log("achievement unlocked: " + achievements[i]);
					pendingIds.Add(a.id);
				}
				fulfilled.Add(a.id);
			}
			// check time
			float dt = Time.realtimeSinceStartup - startTime;
			totalTime += dt;
			if (_delayed) {
				yield return new WaitForSeconds(0.01f);
			}
		}
		Debug.Log("achievement update TOTAL: " + totalTime + " seconds");
		// The list is replaced rather than appended to, so it holds exactly the achievements that
		// are in the Fulfilled state on this pass.
		fulfilledIds = fulfilled;
	}

	public abstract void SaveReward(int _reward);
	public abstract int[] GetCompletedAchievements();
	public abstract void SetCompletedAchievements(int[] _completed);

	public Achievement GetAchievement(int _id) {
		for (int i = 0; i < achievements.Length; ++i) {
			if (achievements[i].id == _id) {
				return achievements[i];
			}
		}
		// Returns null if no achievement has the given id.
		return null;
	}
}
