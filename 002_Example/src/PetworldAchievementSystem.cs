/*
 * Links the base AchievementSystem to this game's save. Rewards add stars, save the game and play
 * a sound. Completed ids are stored in achievementData. Updates are skipped while a menu
 * controller exists but is not in game.
 */
using UnityEngine;

public class PetworldAchievementSystem : AchievementSystem
{
	public override void SaveReward (int _reward)
	{
		Game.GetSaveData().stars += _reward;
		Game.Save();

		// show feedback
		SoundPlayer.Instance.Play(ESound.starGain);
	}
	
	public override int[] GetCompletedAchievements ()
	{
		return Game.GetSaveData().achievementData.completedAchievements;
	}
	
	public override void SetCompletedAchievements (int[] _completed)
	{
		Game.GetSaveData().achievementData.completedAchievements = _completed;
	}

	public override void UpdateAchievements ()
	{
		MenuController	controller = Game.GetMenuController();
		if (controller != null && !controller.isIngame) return;
		
		base.UpdateAchievements ();
	}
}
