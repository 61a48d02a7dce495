using UnityEngine;

/// <summary>
/// The quests of a new game, one after another in the QuestDialog popup. questId is the current
/// quest (all done when it reaches the number of quests); questState is the step inside it, and
/// each quest here has one step.
/// </summary>
public class PetworldTutorial : MonoBehaviour {
	public string[]		questLocaIds = { "QUEST_0", "QUEST_1", "QUEST_2" };
	/// <summary>
	/// Per quest, the inventory item it is about (the only one enabled meanwhile), or null.
	/// </summary>
	public GameObject[]	questItems = new GameObject[3];

	private int			questId;
	private int			questState;

	public void SetQuestActive(int _id, int _state) {
		questId = _id;
		questState = _state;
		if (IsActive()) {
			ShowQuest();
		}
	}

	public bool IsActive() {
		return questId < questLocaIds.Length;
	}

	public GameObject GetItemPrefab() {
		return IsActive() ? questItems[questId] : null;
	}

	/// <summary>
	/// Sent by the quest dialog's continue button: saves the next quest and shows it, or closes
	/// the dialog after the last one.
	/// </summary>
	public void OnContinue(EventInfo _info) {
		SetQuestActive(questId + 1, 0);
		SaveData save = Game.GetSaveData();
		save.tutorialQuestId = questId;
		save.tutorialQuestState = questState;
		Game.Save();
		Game.UpdateInventoryItems();

		if (!IsActive()) {
			Debug.Log("tutorial done");
			MenuController.ClosePopup();
			Game.SetIngameStoreButton(false);
		}
	}

	private void ShowQuest() {
		MenuController controller = Game.GetMenuController();
		controller.ShowPopup(PopupType.QuestDialog);
		Popup popup = controller.GetPopup();
		popup.GetComponentInChildren<UITextField>().SetLocalizedText(questLocaIds[questId]);
		UIButton button = popup.GetComponentInChildren<UIButton>();
		button.target = gameObject;
		button.message = "OnContinue";
	}
}
