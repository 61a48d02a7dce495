/// <summary>
/// Achievement met once the save's perfectlyCleanedDays reaches days; the localized description
/// puts days in place of its %s placeholder.
/// </summary>
public class CleanupDays : Achievement
{
	public int	days = 1;

	public override void Init ()
	{
		nameLocaId = "AC_CLEAN";
		descriptionLocaId = "ACD_CLEAN";
	}

	public override bool IsFulfilled ()
	{
		SaveData save = Game.GetSaveData();

		return (save.achievementData.perfectlyCleanedDays >= days);
	}
	
	public override string GetDescription ()
	{
		string s = LocaManager.GetString(descriptionLocaId);
		return s.Replace("%s", days.ToString());
	}
}
