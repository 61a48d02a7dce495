using UnityEngine;

/// <summary>
/// one achievement, a child of the AchievementSystem. Subclasses set the loca ids in Init and say when it is met.
/// </summary>
public class Achievement : MonoBehaviour {
	public int id;
	public int reward;
	public string nameLocaId;
	public string descriptionLocaId;

	public virtual void Init() {
	}

	public virtual bool IsFulfilled() {
		return false;
	}

	public virtual string GetName() {
		return LocaManager.GetString(nameLocaId);
	}

	public virtual string GetDescription() {
		return LocaManager.GetString(descriptionLocaId);
	}

	/// <summary>
	/// Completed once its reward was claimed, Fulfilled when met but not claimed, Default otherwise.
	/// </summary>
	public AchievementState CalculateCurrentState() {
		int[] completed = AchievementSystem.GetInstance().GetCompletedAchievements();
		if (System.Array.IndexOf(completed, id) >= 0) {
			return AchievementState.Completed;
		}
		if (IsFulfilled()) {
			return AchievementState.Fulfilled;
		}
		return AchievementState.Default;
	}
}
