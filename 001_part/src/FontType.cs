/// <summary>
/// The font style a UITextField keeps in its fontType field.
/// </summary>
public enum FontType {
	std,
	bold,
	counter
}
