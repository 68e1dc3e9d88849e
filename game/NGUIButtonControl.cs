/*
 * Caches the UIButtons on this object and its children at Start, so DisableButtons and
 * EnableButtons can switch them all at once; both need Start to have run first.
 */
using UnityEngine;

public class NGUIButtonControl : MonoBehaviour {
    private UIButton[] buttons;
    private void Start() {
        buttons = this.gameObject.GetComponentsInChildren<UIButton>();
    }

    /*
     * Disable Buttons
     */
    private void DisableButtons() {
        foreach(UIButton button in buttons) {
            button.isEnabled = false;
        }
    }

    /*
     * Enable Buttons
     */
    private void EnableButtons() {
        foreach(UIButton button in buttons) {
            button.isEnabled = true;
        }
    }
}
