using UnityEngine;

/// <summary>
/// Placeholder popup that Game holds a reference to; it has no behaviour of its own.
/// </summary>
public class ImportPopup : MonoBehaviour
{
}
