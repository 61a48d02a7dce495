// Stand-in for the IronSource ad network SDK's error (IronSourceError).
public class IronSourceError {
	public readonly int code;
	public readonly string description;

	public IronSourceError(int _code, string _description) {
		code = _code;
		description = _description;
	}

	public string getDescription() {
		return description;
	}
}
