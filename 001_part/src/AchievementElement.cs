/*
 * Shows one achievement as a list row. Setup stores and initializes the achievement, then Populate
 * reads its current state, hides every child, and switches on only the widgets for Default,
 * Fulfilled or Completed. OnClicked claims the reward: it appends the achievement id to the
 * system's completed array, drops it from fulfilledIds, saves the reward, then repopulates so the
 * row shows its Completed look.
 */
using UnityEngine;

/// <summary>
/// an element that displays a specific achievement
/// can be clicked to awards its reward
/// </summary>
public class AchievementElement : ScrollableListElement {
	public UITextField nameText;
	public UITextField descriptionText;
	public UITextField starsText;
	public UITexture iconStar;
	public UITexture bgDefault;
	public UITexture iconStarFulfilled;
	public UITexture iconArrow;
	public UIButton bgFulfilled;
	public UITexture iconCheckbox;
	public UITexture bgCompleted;

	private Achievement achievement;

	public void Setup(Achievement _a) {
		achievement = _a;
		achievement.Init();
		Populate();
	}

	public override void Populate() {
		AchievementState currentState = achievement.CalculateCurrentState();
		// Turning every child off and then the root back on resets all widgets, so only those the
		// chosen state enables stay visible. The reset is skipped while the row is inactive in the
		// hierarchy.
		if (gameObject.activeInHierarchy) {
			FranksUtils.SetActiveRecursively(gameObject, false);
			gameObject.SetActive(true);
		}
		switch (currentState) {

			case AchievementState.Default: {
				bgDefault.gameObject.SetActive(true);
				iconStar.gameObject.SetActive(true);
				starsText.gameObject.SetActive(true);
				break;
			}
			case AchievementState.Fulfilled: {
				bgFulfilled.gameObject.SetActive(true);
				iconStarFulfilled.gameObject.SetActive(true);
				starsText.gameObject.SetActive(true);
				iconArrow.gameObject.SetActive(true);
				break;
			}
			case AchievementState.Completed: {
				bgCompleted.gameObject.SetActive(true);
				iconCheckbox.gameObject.SetActive(true);
				break;
			}
		}
		// The reward is written only when the stars label ended up active, which happens for the
		// Default and Fulfilled states.
		if (starsText.gameObject.activeInHierarchy) {
			starsText.SetText(achievement.reward.ToString());
		}
		nameText.gameObject.SetActive(true);
		descriptionText.gameObject.SetActive(true);
		nameText.SetText(achievement.GetName());
		descriptionText.SetText(achievement.GetDescription());
	}
	
	public override void SetOffset(Vector2 _offset) {
		GetComponent<UIElement>().offset = _offset;
	}

	public void OnClicked(EventInfo _info) {
		AchievementSystem system = AchievementSystem.GetInstance();
		int[] completed = system.GetCompletedAchievements();
		// Builds an array one longer than the completed ids and puts this id last. For example,
		// completed {3, 7} with id 9 gives {3, 7, 9}.
		int[] fromHereOn = new int[completed.Length + 1];
		for (int i = 0; i < completed.Length; ++i) {
			fromHereOn[i] = completed[i];
		}
		fromHereOn[fromHereOn.Length - 1] = achievement.id;
		system.SetCompletedAchievements(fromHereOn);
		// Removing the id from fulfilledIds lowers the count that AchievementReadCounter reports.
		system.fulfilledIds.Remove(achievement.id);
		system.SaveReward(achievement.reward);
		// now refresh with new data
		Populate();
	}
}
