/*
 * Holds a list of savegame names set in the inspector; its Start does nothing.
 */
using UnityEngine;

public class SavegameFixer : MonoBehaviour
{
    public string[]     savegames;

    void Start () {
    }
}
