/// <summary>
/// One save slot's game; SaveGameManager writes its public fields. A new game starts on day 1.
/// </summary>
[System.Serializable]
public class SaveData
{
	public string			name;
	public int				stars = 0;
	public int				day = 1;
	public int				decoBitmask = 0;
	/// <summary>
	/// -1 until ApplySaveData gives a new game the default count, so only newer decorations are new.
	/// </summary>
	public int				numKnownDecoItems = -1;
	public int[]			giftIds = new int[0];
	public AchievementData	achievementData = new AchievementData();
	/// <summary>
	/// Animals given to visitors, one entry per AnimalType.
	/// </summary>
	public int[]			npcMatchedAnimalsCount = new int[System.Enum.GetValues(typeof(AnimalType)).Length];
	public int				tutorialQuestId = 0;
	public int				tutorialQuestState = 0;
	/// <summary>
	/// Which inventory item sits in each slot; null gives the default order.
	/// </summary>
	public int[]			itemSlots;

	/// <summary>
	/// Decorations are already applied by DecorationManager.OnGameStarted, which runs just before.
	/// </summary>
	public void ApplySaveData()
	{
		if (numKnownDecoItems < 0) {
			numKnownDecoItems = DecorationManager.GetDefaultCountForSavegame();
		}
		Game.GetDayCycle().SetDay(day);
		RewardedVideos.SetDay(day, SaveGameHelper.currentSaveGameFile);
	}

	public void OnPreSave()
	{
		itemSlots = Inventory.GetItemSlots();
	}
}
