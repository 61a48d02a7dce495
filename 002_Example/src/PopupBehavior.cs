/// <summary>
/// What MenuController.ShowPopup does when a popup of the same type is already open.
/// </summary>
public enum PopupBehavior {
	SkipIfAlreadyPresent,
	ReopenIfAlreadyPresent,
	CloseIfAlreadyPresent
}
