/// <summary>
/// The states Achievement.CalculateCurrentState picks from; it checks Completed before Fulfilled.
/// </summary>
public enum AchievementState {
	Default,
	Fulfilled,
	Completed
}
