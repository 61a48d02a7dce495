/// <summary>
/// a later value wins over an earlier one when several ask in the same frame
/// </summary>
public enum FocusPriority {
	CameraMovement,
	MEDIUM,
	InteractiveObject
}
