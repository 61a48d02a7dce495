/// <summary>
/// Achievement met once the save's numPutWasteToBin reaches numBuckets; the description puts
/// numBuckets in place of its %s placeholder.
/// </summary>
public class PutWasteToBin : Achievement
{
	public int	numBuckets = 1;
	
	public override void Init ()
	{
		nameLocaId = "AC_WASTE";
		descriptionLocaId = "ACD_WASTE";
	}
	
	public override bool IsFulfilled ()
	{
		SaveData save = Game.GetSaveData();
		
		return (save.achievementData.numPutWasteToBin >= numBuckets);
	}
	
	public override string GetDescription ()
	{
		string s = LocaManager.GetString(descriptionLocaId);
		return s.Replace("%s", numBuckets.ToString());
	}
}
