/// <summary>
/// Achievement met once the save's numFetchedWater counter reaches the numFetchedWater threshold;
/// the description puts that threshold in place of %s.
/// </summary>
public class FetchWater : Achievement
{
	public int	numFetchedWater = 1;
	
	public override void Init ()
	{
		nameLocaId = "AC_WATER";
		descriptionLocaId = "ACD_WATER";
	}
	
	public override bool IsFulfilled ()
	{
		SaveData save = Game.GetSaveData();
		
		return (save.achievementData.numFetchedWater >= numFetchedWater);
	}
	
	public override string GetDescription ()
	{
		string s = LocaManager.GetString(descriptionLocaId);
		return s.Replace("%s", numFetchedWater.ToString());
	}
}
