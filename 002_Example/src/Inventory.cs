using UnityEngine;

/// <summary>
/// The ingame item bar. items[i] is the item for prefabs[i]. The slots are the positions the items
/// have in the scene; slots[n] is the item in slot n. Dragging an item onto another swaps them.
/// </summary>
public class Inventory : MonoBehaviour {
	public UIElement[]	items;
	public GameObject[]	prefabs;

	private int[]		slots;
	private Vector2[]	slotPositions;
	private int			dragItem = -1;
	private Vector2		dragStart;

	private static Inventory instance;

	/// <summary>
	/// Set in the constructor, so the static members work while the bar is inactive.
	/// </summary>
	public Inventory() {
		instance = this;
	}

	public static Inventory GetInstance() {
		return instance;
	}

	void OnEnable() {
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnFingerUp += OnFingerUp;
	}

	void OnDisable() {
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnFingerUp -= OnFingerUp;
		StopDrag();
	}

	public void EnableItems() {
		EnableItems(null);
	}

	/// <summary>
	/// Enables only the item for _prefab, or every item when _prefab is null.
	/// </summary>
	public void EnableItems(GameObject _prefab) {
		for (int i = 0; i < items.Length; i++) {
			items[i].enabled = (_prefab == null || prefabs[i] == _prefab);
		}
	}

	/// <summary>
	/// _slots of another length than items (or null) gives the default order.
	/// </summary>
	public static void SetItemSlots(int[] _slots) {
		Inventory inv = instance;
		if (inv.slotPositions == null) {
			inv.slotPositions = new Vector2[inv.items.Length];
			for (int i = 0; i < inv.items.Length; i++) {
				inv.slotPositions[i] = inv.items[i].position;
			}
		}
		inv.slots = new int[inv.items.Length];
		for (int i = 0; i < inv.slots.Length; i++) {
			inv.slots[i] = (_slots != null && _slots.Length == inv.slots.Length) ? _slots[i] : i;
		}
		inv.PlaceItems();
	}

	public static int[] GetItemSlots() {
		return instance.slots;
	}

	/// <summary>
	/// The dragged item goes back to its slot.
	/// </summary>
	public static void StopDrag() {
		if (instance.dragItem >= 0) {
			instance.items[instance.dragItem].offset = Vector2.zero;
			instance.dragItem = -1;
		}
	}

	private void PlaceItems() {
		for (int i = 0; i < slots.Length; i++) {
			items[slots[i]].position = slotPositions[i];
		}
	}

	void Update() {
		if (dragItem < 0) {
			return;
		}
		Vector2 delta = FranksUtils.fingerPos - dragStart;
		Rect r = UIScaleManager.ReverseApplyScaleInfo(new Rect(delta.x, delta.y, 0, 0));
		items[dragItem].offset = new Vector2(r.x, r.y);
	}

	private void OnFingerDown(int _fingerIndex, Vector2 _fingerPos) {
		for (int i = 0; i < items.Length; i++) {
			if (items[i].enabled && items[i].gameObject.activeInHierarchy && items[i].GetScreenRect().Contains(_fingerPos)) {
				dragItem = i;
				dragStart = _fingerPos;
			}
		}
	}

	private void OnFingerUp(int _fingerIndex, Vector2 _fingerPos, float _timeHeldDown) {
		int dragged = dragItem;
		if (dragged < 0 || slots == null) {
			return;
		}
		StopDrag();
		int from = System.Array.IndexOf(slots, dragged);
		for (int to = 0; to < slots.Length; to++) {
			if (to != from && items[slots[to]].GetScreenRect().Contains(_fingerPos)) {
				slots[from] = slots[to];
				slots[to] = dragged;
				PlaceItems();
				return;
			}
		}
	}
}
