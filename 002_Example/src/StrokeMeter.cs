/// <summary>
/// Achievement met once the save's float totalStrokeDistance reaches the integer strokeDistance;
/// the description puts strokeDistance in place of %s.
/// </summary>
public class StrokeMeter : Achievement
{
	public int strokeDistance = 10;

	public override void Init ()
	{
		nameLocaId = "AC_STROKE";
		descriptionLocaId = "ACD_STROKE";
	}

	public override bool IsFulfilled ()
	{
		SaveData save = Game.GetSaveData();

		float distance = save.achievementData.totalStrokeDistance;

		return (distance >= strokeDistance);
	}
	
	public override string GetDescription ()
	{
		string s = LocaManager.GetString(descriptionLocaId);
		return s.Replace("%s", strokeDistance.ToString());
	}
}
