using UnityEngine;

/// <summary>
/// The visitor who waits for an animal; wishText shows the wished kind. Matching gives the visitor
/// the animal in the box the camera is at; a new visitor arrives after each match.
/// </summary>
public class NpcManager : MonoBehaviour {
	public UITextField	wishText;
	public AnimalType	wishedType;
	public bool			isChild;

	private bool		waiting;

	private static NpcManager instance;
	private static System.Random random = new System.Random();

	public NpcManager() {
		instance = this;
	}

	/// <summary>
	/// The wish is always a kind the player can have.
	/// </summary>
	public static void NewVisitor() {
		int numTypes = System.Enum.GetValues(typeof(AnimalType)).Length;
		do {
			instance.wishedType = (AnimalType)random.Next(numTypes);
		} while (!Game.GetAnimalFactory().IsTypeAllowed(instance.wishedType));
		int age = random.Next(4, 70);
		instance.isChild = age < AchievementData.childAge;
		instance.waiting = true;
		instance.wishText.SetLocalizedText("ANIMAL_" + instance.wishedType.ToString().ToUpper());
		Debug.Log("visitor (age " + age + ") wishes a " + instance.wishedType);
	}

	public static void RemoveVisitor() {
		instance.waiting = false;
		instance.wishText.SetText("");
	}

	/// <summary>
	/// A wished kind extends the streak (and counts a child's match); another kind breaks it.
	/// </summary>
	public static void StartMatching() {
		AnimalBox box = CameraControl.GetInstance().currentTarget.GetComponent<AnimalBox>();
		if (!instance.waiting || box == null || box.animal == null) {
			Debug.Log("no visitor or no animal in view to match");
			return;
		}

		SaveData save = Game.GetSaveData();
		AchievementData data = save.achievementData;
		AnimalType type = box.animal.type;
		save.npcMatchedAnimalsCount[(int)type]++;
		if (type == instance.wishedType) {
			data.npcMatchingStreak++;
			if (instance.isChild) {
				data.numSuccessfulChildMatchings++;
			}
		} else {
			data.npcMatchingStreak = 0;
		}
		data.bestNpcMatchingStreak = Mathf.Max(data.bestNpcMatchingStreak, data.npcMatchingStreak);
		Debug.Log("visitor got a " + type + " (wished " + instance.wishedType + "), streak " + data.npcMatchingStreak);

		MinigameManager.StopGame();
		Destroy(box.animal.gameObject);
		box.animal = null;
		Game.Save();
		NewVisitor();
	}
}
