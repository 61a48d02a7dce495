/*
 * Holds the loaded SaveData and the file it belongs to. The constructor records the instance.
 * CreateNewSaveGame and LoadSaveGame replace the data, and UnloadSaveGame drops it. Save writes
 * the data back only while the menu controller reports being in game. GetSaveData returns null
 * with a warning when nothing is loaded.
 */
using UnityEngine;

public class SaveGameHelper : MonoBehaviour
{
	[SerializeField]
	SaveData saveGame;
	

	public static string currentSaveGameFile { get; protected set;}
	
	static SaveGameHelper instance;
	
	public SaveGameHelper()
	{
		instance = this;
	}
	
	public static SaveData GetSaveData()
	{

		if(instance == null || instance.saveGame == null )
		{
			Debug.LogWarning("accessing savedata which is not set yet, or already deleted");
			return null;
		}

		return instance.saveGame;
	}

    public static void CreateNewSaveGame(SaveGameSlot _slot)
    {
        instance.saveGame = new SaveData();
        // Creating a save writes no file; the name comes from the slot's localized text.
        currentSaveGameFile = _slot.fileName;
        instance.saveGame.name = LocaManager.GetString(_slot.locaId);
    }

    public static void SetSaveGameName(string _name)
    {
        instance.saveGame.name = _name;
        Save();
    }

	public static void UnloadSaveGame()
	{
		if(instance.saveGame == null)
			return;
		instance.saveGame = null;
	}
	
	public static void LoadSaveGame(string _fileName)
	{
		// The previous data is dropped before loading, so saveGame reflects only what
		// SaveGameManager returns.
		UnloadSaveGame();
		// start loading game
		
		Debug.Log("loading savegame...");
		
		SaveData save = (SaveData)SaveGameManager.LoadSaveGame(_fileName, typeof(SaveData) );
		
		instance.saveGame = save;
		currentSaveGameFile = _fileName;

		Debug.Log("savegame loading complete... start playing!");
	}

	public static void Save()
	{
		if(!Game.GetMenuController().isIngame)
		{
			Debug.Log("cannot save game because we are no longer in the game");
			return;
		}

		
		if(instance.saveGame != null)
		{
			Debug.LogWarning("autosaving game");
			// OnPreSave runs before every write.
			instance.saveGame.OnPreSave();
			SaveGameManager.WriteSaveGame(instance.saveGame, currentSaveGameFile);
		}
		else
			Debug.LogError("cannot save without savegame (probably in main menu?)");
	
	}

}
