/*
 * Base popup component; Close asks UIPopupManager to close the topmost popup, and the manager then
 * sends callbackEvent to callbackObject, or to the popup itself when that is unset.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Popup/Popup")]
[RequireComponent(typeof(UIPanel))]
public class UIPopup : MonoBehaviour {
	public GameObject callbackObject;
	public string callbackEvent = "OnPopupClosed";

    public void Close() {
        UIPopupManager.Get().Close();
    }
}
