using UnityEngine;

/// <summary>
/// a text in the ui
/// </summary>
public class UITextField : UIElement {
	/// <summary>
	/// height of one line in unscaled ui units; a character is about half as wide.
	/// </summary>
	private const float lineHeight = 24f;

	public string text = "";
	public Color fontColor = Color.white;
	public FontType fontType;
	/// <summary>
	/// false hides the text without disabling the element (world texts behind popups)
	/// </summary>
	public bool render = true;

	/// <summary>
	/// size of the current text in unscaled ui units
	/// </summary>
	public Vector2 dimension {
		get {
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string l in lines) {
				if (l.Length > longest) {
					longest = l.Length;
				}
			}
			return new Vector2(longest * lineHeight / 2, lines.Length * lineHeight);
		}
	}

	public void SetText(string _text) {
		text = _text;
	}

	public void SetLocalizedText(string _id) {
		SetText(LocaManager.GetString(_id));
	}
}
