/// <summary>
/// Achievement met once the save's perfectlyCaredDays reaches days; the localized description puts
/// days in place of its %s placeholder.
/// </summary>
public class CaredDays : Achievement
{
	public int	days = 1;

	public override void Init ()
	{
		nameLocaId = "AC_CARE";
		descriptionLocaId = "ACD_CARE";
	}

	public override bool IsFulfilled ()
	{
		SaveData save = Game.GetSaveData();

		return (save.achievementData.perfectlyCaredDays >= days);
	}
	
	public override string GetDescription ()
	{
		string s = LocaManager.GetString(descriptionLocaId);
		return s.Replace("%s", days.ToString());
	}
}
