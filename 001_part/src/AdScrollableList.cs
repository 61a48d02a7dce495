using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// a list of rows below each other, made from a prefab under this object.
/// </summary>
public class AdScrollableList : MonoBehaviour {
	/// <summary>
	/// distance between two rows in unscaled ui units
	/// </summary>
	public float rowHeight = 100f;

	private List<ScrollableListElement> elements = new List<ScrollableListElement>();

	public void AddCrossPromoBanner() {
		// the cross promotion service is a stand-in without a banner, so the list gets no banner row
	}

	/// <summary>
	/// makes a row from the prefab under the list, below the rows already there.
	/// </summary>
	public ScrollableListElement AddElement(ScrollableListElement _prefab) {
		ScrollableListElement e = Instantiate(_prefab);
		e.transform.parent = transform;
		e.SetOffset(new Vector2(0, -rowHeight * elements.Count));
		elements.Add(e);
		return e;
	}

	public void ClearList() {
		foreach (ScrollableListElement e in elements) {
			Destroy(e.gameObject);
		}
		elements.Clear();
	}

	/// <summary>
	/// the rows are children and go with the list
	/// </summary>
	protected virtual void OnDestroy() {
	}
}
