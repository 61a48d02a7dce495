using UnityEngine;

/// <summary>
/// Frame rate counter; Game switches it off at start, so it has no behaviour of its own.
/// </summary>
public class HUDFPS : MonoBehaviour
{
}
