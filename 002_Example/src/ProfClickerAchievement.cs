using UnityEngine;

/// <summary>
/// Achievement met once the save's numClickedProf reaches numClicks; the description puts numClicks
/// in place of its %s placeholder.
/// </summary>
public class ProfClickerAchievement : Achievement
{
	public int numClicks;
	
	public override void Init ()
	{
		nameLocaId = "AC_CLICK_PROF";
		descriptionLocaId = "ACD_CLICK_PROF";
	}
	
	public override bool IsFulfilled ()
	{
		SaveData save = Game.GetSaveData();
		
		return (save.achievementData.numClickedProf >= numClicks);
	}
	
	public override string GetDescription ()
	{
		string s = LocaManager.GetString(descriptionLocaId);
		return s.Replace("%s", numClicks.ToString());
	}
}
