/*
 * Scene registry for purchasable decoration items. Awake stores the single instance and hides
 * every item. OnGameStarted then gives each item a bit flag from its array index and shows only
 * the items whose bit is set in the save's decoBitmask. Buy checks the star count and sets the
 * bit, but it does not take the price. Every static method goes through instance, so Awake must
 * run first.
 */
using UnityEngine;

public class DecorationManager : MonoBehaviour
{
	public int				defaultCountForSavegame;

	public PurchasableItem[]	items;
	
	static DecorationManager	instance;
	
	void Awake()
	{
		instance = this;
		HideAll();
	}

	public static void OnGameStarted()
	{
		instance.Init();
	}
	
	public static void InitBitmasks()
	{
		for (int i = 0; i < instance.items.Length; i++) {
			// Index i gets bit 1 << i, so index 3 gets 8; reordering items changes which saved bit
			// belongs to which item.
			instance.items[i].bitFlag = 1 << i;
		}
	}

	void Init()
	{
		InitBitmasks();
        UpdateItems();
	}
	
	public static int GetItemCount()
	{
		return instance.items.Length;
	}
	
	public static PurchasableItem GetItem(int _index)
	{
		return instance.items[_index];
	}

	public static int GetDefaultCountForSavegame()
	{
		return instance.defaultCountForSavegame;
	}

	public static void UpdateItems()
	{
		SaveData save = Game.GetSaveData();
		// With no save loaded, items keep their current visibility.
		if(save == null)
			return;

		PurchasableItem	item;
		bool enabled;
		
		for (int i = 0; i < instance.items.Length; i++) {
			
			item = instance.items[i];
			
			enabled = ((item.bitFlag & save.decoBitmask) != 0);
			
			TeldeTia.SetActiveRecursively(item.gameObject, enabled);
			
			// Each shown item that has a MuteButton3D is put into its sound-off state.
			MuteButton3D muteButton = item.GetComponent<MuteButton3D>();
			if (muteButton != null && enabled) {
                muteButton.SetEnabled(false);
			}
		}
	}

	public static void Buy(PurchasableItem deco)
	{
		SaveData save = Game.GetSaveData();
        if (save == null) {
            MonoBehaviour.print("cannot buy decoration because savegame is null!");
            return;
        }
        if (save.stars < deco.price) {
            MonoBehaviour.print("not enough stars to buy item");
            return;
        }

        // OR-ing makes buying an owned item leave the mask unchanged.
        save.decoBitmask |= deco.bitFlag;

        UpdateItems();
	}

	public static void HideAll()
	{
		for (int i = 0; i < instance.items.Length; i++) {
			TeldeTia.SetActiveRecursively(instance.items[i].gameObject, false);
		}
	}
}
