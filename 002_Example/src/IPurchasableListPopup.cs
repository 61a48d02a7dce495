/// <summary>
/// A popup listing PurchasableListElements; it is told when an element not owned is tapped.
/// </summary>
public interface IPurchasableListPopup
{
	void OnElementClicked(int _type, PurchasableItem _item, PurchasableListElement _element);
}
