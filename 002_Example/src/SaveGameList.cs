using UnityEngine;

/// <summary>
/// The save slots; Game reads their file names to find the best game over all slots.
/// </summary>
public class SaveGameList : MonoBehaviour
{
	public SaveGameSlot[] slots;
}
