/// <summary>
/// Achievement met once the save's numSuccessfulChildMatchings reaches numChildren; the localized
/// description puts numChildren in place of its %s placeholder.
/// </summary>
public class ChildNpcMatching : Achievement {
	
	public int	numChildren = 2;

	public override void Init ()
	{
		nameLocaId = "AC_CHILDMATCH";
		descriptionLocaId = "ACD_CHILDMATCH";
	}
	
	public override bool IsFulfilled ()
	{
		SaveData save = Game.GetSaveData();
		
		return (save.achievementData.numSuccessfulChildMatchings >= numChildren);
	}
	
	public override string GetDescription ()
	{
		string s = LocaManager.GetString(descriptionLocaId);
		return s.Replace("%s", numChildren.ToString());
	}
}
