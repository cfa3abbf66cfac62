/*
 * On click, shows the popup prefab whose name equals popupName through UIPopupManager.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Popup/On Click Show Popup")]
public class OnClickPopup : MonoBehaviour {
	public string popupName = "undefined";
	
	void OnClick() {
		UIPopupManager.Get().Show(popupName);
	}
}
