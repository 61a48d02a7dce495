/*
 * Carries a popup's type, pause-on-open and pause-on-close flags and hide-menu flag, and disables
 * every active UIBlockingRect on itself or its children.
 */
using UnityEngine;

public class Popup : MonoBehaviour {

    public PopupType type;
    public bool pauseOnOpen;
    public bool pauseOnClose;

    public bool hideIngameMenuWhenOpen;

    public void DisableBlockingRects() {
        UIBlockingRect[] rects = gameObject.GetComponentsInChildren<UIBlockingRect>();
        for(int i = 0; i < rects.Length; i++) {
            rects[i].enabled = false;
        }
    }
}
