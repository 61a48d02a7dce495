/// <summary>
/// anything that asks the FocusManager for the focus
/// </summary>
public interface IFocusHandler {
	void OnGetFocus();
}
