using UnityEngine;

/// <summary>
/// One row of a purchasable list; its UIButton sends OnClicked. The price shows in red while the
/// stars do not reach it.
/// </summary>
public class PurchasableListElement : ScrollableListElement
{
	public UITextField	nameText;
	public UITextField	priceText;
	public UITextField	ownedText;
	public UITextField	newText;

	private int				type;
	private PurchasableItem	item;
	private bool			owned;
	private int				stars;
	private bool			isNew;
	private bool			showPrice;

	public void Setup(int _type, PurchasableItem _item, bool _owned, int _stars, bool _isNew, bool _showPrice)
	{
		type = _type;
		item = _item;
		owned = _owned;
		stars = _stars;
		isNew = _isNew;
		showPrice = _showPrice;
		Populate();
	}

	public override void Populate()
	{
		nameText.SetText(item.gameObject.name);
		priceText.SetText(item.price.ToString());
		priceText.fontColor = (stars >= item.price) ? Color.white : new Color(1f, 0.3f, 0.3f);
		priceText.gameObject.SetActive(showPrice && !owned);
		ownedText.gameObject.SetActive(owned);
		newText.gameObject.SetActive(isNew);
	}

	/// <summary>
	/// An item not owned goes to the nearest IPurchasableListPopup above this row.
	/// </summary>
	public void OnClicked(EventInfo _info)
	{
		IPurchasableListPopup popup = GetComponentInParent<IPurchasableListPopup>();
		if (!owned && popup != null) {
			popup.OnElementClicked(type, item, this);
		}
	}
}
