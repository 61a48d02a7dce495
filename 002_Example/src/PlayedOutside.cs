/// <summary>
/// Achievement met once the save's numPlayedBallGame counter reaches this threshold; the
/// description puts the threshold in place of %s.
/// </summary>
public class PlayedOutside : Achievement {
	
	public int numPlayedBallGame = 1;

	public override void Init ()
	{
		nameLocaId = "AC_BALLGAME";
		descriptionLocaId = "ACD_BALLGAME";
	}
	
	public override bool IsFulfilled ()
	{
		SaveData save = Game.GetSaveData();
		
		return (save.achievementData.numPlayedBallGame >= numPlayedBallGame);
	}
	
	public override string GetDescription ()
	{
		string s = LocaManager.GetString(descriptionLocaId);
		return s.Replace("%s", numPlayedBallGame.ToString());
	}
}
