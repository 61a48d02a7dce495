using UnityEngine;

/// <summary>
/// Something bought with stars; bitFlag is its bit in the save's bitmask (set by
/// DecorationManager.InitBitmasks). The object's name is shown in the list.
/// </summary>
public class PurchasableItem : MonoBehaviour
{
	public int	price;
	public int	bitFlag;
}
