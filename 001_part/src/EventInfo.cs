/// <summary>
/// handed to the message a ui button sends
/// </summary>
public class EventInfo {
	public UIButton caller;
}
