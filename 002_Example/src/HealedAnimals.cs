/// <summary>
/// Met when healed animals reach numHealed.
/// </summary>
public class HealedAnimals : Achievement
{
	public int	numHealed = 1;

	public override void Init ()
	{
		nameLocaId = "AC_HEALED";
		descriptionLocaId = "ACD_HEALED";
	}

	public override bool IsFulfilled ()
	{
		SaveData save = Game.GetSaveData();

		return (save.achievementData.numHealedAnimals >= numHealed);
	}
	
	public override string GetDescription ()
	{
		string s = LocaManager.GetString(descriptionLocaId);
		// %s in the text is replaced by the required number.
		return s.Replace("%s", numHealed.ToString());
	}
}
