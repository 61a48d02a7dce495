/// <summary>
/// Each type has its prefab at Resources/popups/Popup plus the type's name.
/// </summary>
public enum PopupType {
	MainMenu,
	LoadAndSave,
	Achievements,
	Decoration,
	Notify,
	NotifyLowStars,
	RewardedVideo,
	QuestDialog,
	DayEnd
}
