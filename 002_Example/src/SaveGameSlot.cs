using UnityEngine;

/// <summary>
/// One slot of the load popup; its UIButton sends OnSlotClicked. field shows the saved game's name,
/// or SAVEGAME_EMPTY when the slot has no file yet.
/// </summary>
public class SaveGameSlot : MonoBehaviour
{
	public string		fileName;
	public string		locaId;
	public UITextField	field;

	void Start()
	{
		SaveData save = (SaveData)SaveGameManager.LoadSaveGame(fileName, typeof(SaveData));
		if (save != null) {
			field.SetText(save.name);
		} else {
			field.SetLocalizedText("SAVEGAME_EMPTY");
		}
	}

	/// <summary>
	/// Loads the slot's game, or starts a new one named after locaId. The load popup is closed
	/// afterwards unless the game opened another popup (the tutorial's quest) in its place.
	/// </summary>
	public void OnSlotClicked(EventInfo _info)
	{
		if (SaveGameManager.Exists(fileName)) {
			Game.LoadSaveGame(fileName);
		} else {
			SaveGameHelper.CreateNewSaveGame(this);
			Game.StartPlaying();
		}

		Popup popup = Game.GetMenuController().GetPopup();
		if (popup != null && popup.type == PopupType.LoadAndSave) {
			MenuController.ClosePopup();
		}
	}
}
