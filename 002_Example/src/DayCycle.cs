using UnityEngine;

/// <summary>
/// Counts the ingame day while not paused. When dayLength seconds have passed, or the end day
/// trigger is tapped, the DayEnd popup opens; its button (aimed here when it opens) ends the day.
/// endDayTrigger is a child collider, so ClickRayCast sends OnUserClick to this object.
/// </summary>
public class DayCycle : MonoBehaviour, IFocusHandler {
	public float	dayLength = 180f;
	public Collider	endDayTrigger;

	private static System.Random random = new System.Random();

	private int		day;
	private float	time;
	private bool	counting;
	private bool	paused;

	public void SetDay(int _day) {
		day = _day;
	}

	/// <summary>
	/// Starts the day: the clock from zero, new animals in the free boxes and a new visitor.
	/// </summary>
	public void StartCounting() {
		time = 0f;
		counting = true;
		Debug.Log("day " + day + " started");

		AnimalFactory factory = Game.GetAnimalFactory();
		int numTypes = System.Enum.GetValues(typeof(AnimalType)).Length;
		for (int i = 0; i < factory.boxes.Length; i++) {
			AnimalType type = (AnimalType)random.Next(numTypes);
			factory.CreateRandomAnimalByType(factory.IsTypeAllowed(type) ? factory.GetAnimalIAP(type) : "", false);
		}
		NpcManager.NewVisitor();
	}

	public void SetPause(bool _pause) {
		paused = _pause;
	}

	void Update() {
		if (!counting || paused) {
			return;
		}
		time += Time.deltaTime;
		if (time >= dayLength) {
			ShowDayEnd();
		}
	}

	public void OnUserClick() {
		FocusManager.RequestFocus(this, FocusPriority.MEDIUM);
	}

	public void OnGetFocus() {
		FocusManager.ReleaseFocus(this);
		ShowDayEnd();
	}

	private void ShowDayEnd() {
		counting = false;
		MenuController controller = Game.GetMenuController();
		controller.ShowPopup(PopupType.DayEnd);
		Popup popup = controller.GetPopup();
		popup.GetComponentInChildren<UITextField>().SetLocalizedText("DAY_END");
		UIButton button = popup.GetComponentInChildren<UIButton>();
		button.target = gameObject;
		button.message = "OnEndDay";
	}

	public void OnEndDay(EventInfo _info) {
		EndDay();
	}

	/// <summary>
	/// Closes the DayEnd popup, saves the next day and starts it.
	/// </summary>
	public void EndDay() {
		MenuController.ClosePopup();
		day++;
		Game.GetSaveData().day = day;
		Game.Save();
		RewardedVideos.SetDay(day, SaveGameHelper.currentSaveGameFile);
		StartCounting();
	}

	public void RemoveNpc() {
		NpcManager.RemoveVisitor();
	}
}
