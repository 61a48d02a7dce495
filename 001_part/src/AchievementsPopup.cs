using UnityEngine;

/// <summary>
/// a popup that holds a scrollable list of all achievements.
/// The UIScrollableList's Setup() method will be called automatically
/// </summary>
public class AchievementsPopup : AdScrollableList {
	public AchievementElement elementPrefab;

	/// <summary>
	/// Makes one element per child achievement of the system, in the order GetComponentsInChildren
	/// returns them.
	/// </summary>
	protected void Start() {
		AddCrossPromoBanner();

        AchievementSystem system = AchievementSystem.GetInstance();
		// create a new element for each achievement
		foreach (Achievement a in system.GetComponentsInChildren<Achievement>()) {
			Debug.Log("achievement found: " + a);
			AchievementElement e = (AchievementElement)AddElement(elementPrefab);
			e.Setup(a);
		}
    }
}
