/*
 * Scrollable popup listing every decoration. Each element is marked owned or not, and the first
 * entries beyond numKnownDecoItems get the new flag. A click buys the item, charges stars only if
 * its bit changed, saves, and rebuilds the list. Closing the popup marks every item as known.
 */
using UnityEngine;


public class DecorationPopup : AdScrollableList, IPurchasableListPopup
{
	public PurchasableListElement prefab;

	protected void Start()
	{
		AddDecoration();
	}
	
	protected override void OnDestroy ()
	{
        if(Game.GetSaveData() != null)
		    Game.GetSaveData().numKnownDecoItems = DecorationManager.GetItemCount();
		base.OnDestroy ();
	}

	void AddDecoration()
	{
		int	num = DecorationManager.GetItemCount();
		int newOnes = num - Game.GetSaveData().numKnownDecoItems;
		
		// Counting down from the last index, the first newOnes elements are flagged new; with 10
		// items and 8 known, indices 9 and 8 are.
		for (int i = num - 1; i >= 0; i--) {
			
			PurchasableItem pi = DecorationManager.GetItem(i);

			SaveData save = Game.GetSaveData();
			bool owned = ( (save.decoBitmask & pi.bitFlag) != 0);
			
			PurchasableListElement ple = (PurchasableListElement) AddElement(prefab);
			ple.Setup(0, pi, owned, save.stars, newOnes > 0, true);
			newOnes--;
		}
	}

	public void OnElementClicked (int _type, PurchasableItem _item, PurchasableListElement _element)
	{
		// buy
		SaveData save = Game.GetSaveData();
		// Buy may return without buying; the price is taken only when the item's bit got set.
		int bitmaskBefore = save.decoBitmask;
		DecorationManager.Buy(_item);
		if (save.decoBitmask != bitmaskBefore)
			save.stars -= _item.price;
		
		Game.Save();
		
		// show feedback
		SoundPlayer.Instance.Play(ESound.itemBought);
		
		// refresh list
		ClearList();
		AddDecoration();
	}
}
