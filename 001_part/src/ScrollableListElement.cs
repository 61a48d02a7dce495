using UnityEngine;

/// <summary>
/// one row of an AdScrollableList
/// </summary>
public class ScrollableListElement : MonoBehaviour {
	/// <summary>
	/// fills the row's ui from its data
	/// </summary>
	public virtual void Populate() {
	}

	/// <summary>
	/// places the row; the list hands in the row's offset
	/// </summary>
	public virtual void SetOffset(Vector2 _offset) {
		GetComponent<UIElement>().offset = _offset;
	}
}
