using UnityEngine;

/// <summary>
/// Achievement met once the save's day reaches days, logging both values on each check; the
/// description puts days in place of %s.
/// </summary>
public class PlayedDays : Achievement
{
	public int	days = 1;

	public override void Init ()
	{
		nameLocaId = "AC_PLAY_DAYS";
		descriptionLocaId = "ACD_PLAY_DAYS";
	}

	public override bool IsFulfilled ()
	{
		SaveData save = Game.GetSaveData();

		Debug.Log("days:"+days+"  savedata day:"+save.day);
		return (save.day >= days);
	}
	
	public override string GetDescription ()
	{
		string s = LocaManager.GetString(descriptionLocaId);
		return s.Replace("%s", days.ToString());
	}
	
}
