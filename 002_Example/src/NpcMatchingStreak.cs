/// <summary>
/// Achievement met once the save's bestNpcMatchingStreak reaches numMatchedInARow; the description
/// puts numMatchedInARow in place of %s.
/// </summary>
public class NpcMatchingStreak : Achievement {
	
	public int	numMatchedInARow = 2;

	public override void Init ()
	{
		nameLocaId = "AC_NPC_STREAK";
		descriptionLocaId = "ACD_NPC_STREAK";
	}
	
	public override bool IsFulfilled ()
	{
		SaveData save = Game.GetSaveData();
		
		return (save.achievementData.bestNpcMatchingStreak >= numMatchedInARow);
	}
	
	public override string GetDescription ()
	{
		string s = LocaManager.GetString(descriptionLocaId);
		return s.Replace("%s", numMatchedInARow.ToString());
	}
}
