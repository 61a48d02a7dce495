/// <summary>
/// Achievement met once the owned decorations, counted as set bits in the save's decoBitmask, reach
/// decoAmount; the description puts decoAmount in place of %s.
/// </summary>
public class BuyDeco : Achievement
{
	public int	decoAmount = 1;

	public override void Init ()
	{
		nameLocaId = "AC_BUY_DECO";
		descriptionLocaId = "ACD_BUY_DECO";
	}

	public override bool IsFulfilled ()
	{
		SaveData save = Game.GetSaveData();

		int count = TeldeTia.GetNumberOfSetBits(save.decoBitmask);
		return (count >= decoAmount);
	}

	public override string GetDescription ()
	{
		string s = LocaManager.GetString(descriptionLocaId);
		return s.Replace("%s", decoAmount.ToString());
	}
}
