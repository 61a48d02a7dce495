/// <summary>
/// Achievement for one AnimalType. Its loca ids come from the upper-cased enum name, so a value
/// named X gives AC_MATCH_X. It is met when npcMatchedAnimalsCount at that enum's int value reaches
/// count.
/// </summary>
public class SentAnimalsToNpc : Achievement
{
	public AnimalType	animalType;
	public int			count;

	public override void Init ()
	{
		string typeName = animalType.ToString().ToUpper();
		nameLocaId = "AC_MATCH_" + typeName;
		descriptionLocaId = "ACD_MATCH_" + typeName;
	}

	public override bool IsFulfilled ()
	{
		SaveData save = Game.GetSaveData();

		return (save.npcMatchedAnimalsCount[(int)animalType] >= count);
	}

	public override string GetDescription ()
	{
		string s = LocaManager.GetString(descriptionLocaId);
		return s.Replace("%s", count.ToString());
	}
}
