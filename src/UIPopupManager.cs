/*
 * Keeps a stack of open popups as child objects, with the last entry on top. Show instantiates a
 * prefab under this object and pushes it with a z offset that grows with depth, and Close pops the
 * top popup, sends its callback event and destroys it. Awake sets the static instance that Get
 * returns, so Get gives null until a manager has awoken.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Popup/Popup Manager")]
public class UIPopupManager : MonoBehaviour {

	private static UIPopupManager instance;
	
	public UIPopup[] popupPrefabs;

	/// <summary>
	/// Children present at Start come first, then popups added by Show.
	/// </summary>
	private LinkedList<GameObject> panels;

	/// <summary>
	/// Example: with nothing open, the first popup gets z = 1 × -10 = -10 and the next -20.
	/// </summary>
	public float zIncrement = -10f;
	
	public static UIPopupManager Get() {
		return instance;
	}
	
	public GameObject Show(GameObject prefab) {
		return Add(prefab);
	}
	
	public GameObject Show(string name) {
		foreach(UIPopup popup in popupPrefabs) {
			if (popup.name == name) {
				return Add(popup.gameObject);
			}
		}
		Debug.LogWarning("Popup not found by name " + name);
		return null;
	}

	public T Show<T>() where T : Component {
		var type = typeof(T);
		foreach(UIPopup popup in popupPrefabs) {
			// The first prefab that has a component of type T is used.
			if(popup.GetComponent(type)) {
				var go = Add(popup.gameObject);
				return (T) go.GetComponent(type);
			}
		}
		Debug.LogWarning("Popup not found for type " + type);
		return null;
	}

	public void Close() {
		if(panels.Count > 0) {
			// Children added at Start are expected to have a UIPopup component too.
			var popup = panels.Last.Value.GetComponent<UIPopup>();
			var callback = popup.callbackObject;
			if(callback == null) {
				callback = popup.gameObject;
			}
			// The message goes out before the destroy, and DontRequireReceiver keeps a missing
			// handler silent.
			callback.SendMessage(popup.callbackEvent, SendMessageOptions.DontRequireReceiver);
			Destroy(popup.gameObject);
			panels.RemoveLast();
		}
	}

	public GameObject GetCurrent() {
		// Needs at least one open popup; IsVisible tells whether there is one.
		return panels.Last.Value;
	}

	public bool IsVisible() {
		return panels.Count > 0;
	}

	void Awake() {
		instance = this;
		panels = new LinkedList<GameObject>();
	}

	void Start() {
		// Popups already placed under the manager count as open.
		foreach(Transform child in transform) {
			panels.AddLast(child.gameObject);
		}
	}

	GameObject Add(GameObject popupPrefab) {
		GameObject go = NGUITools.AddChild(gameObject, popupPrefab);
		go.name = popupPrefab.name;
		go.transform.localPosition = go.transform.localPosition.SetZ((panels.Count + 1) * zIncrement);
		panels.AddLast(go);
		return go;
	}
}
