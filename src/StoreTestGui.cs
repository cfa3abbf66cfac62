/*
 * Draws a test panel on the left half of the screen that shows the App's full flag and the last
 * store status. Its buttons clear all prefs, start a purchase, or force a consume.
 */
using UnityEngine;

public class StoreTestGui : MonoBehaviour {
	GameStore.Status status;

	private void OnGUI () {
		int half = Screen.width/2;
		int height = Screen.height;
		int buttonHeight = height/8;
		GUILayout.BeginArea(new Rect(0, 0, half, height));

		GUILayout.Label ("Full: " + App.Get ().IsFull());
		GUILayout.Label ("Status: " + status);

		if(GUILayout.Button("Reset", GUILayout.Height(buttonHeight))){
			Prefs.Get().DeleteAll();
		}

		if(GUILayout.Button("Buy", GUILayout.Height(buttonHeight))){
			// Sets this object as the store listener before buying.
			GameStore.Get().listener = gameObject;
			GameStore.Get().Buy();
		}

		if(GUILayout.Button("Consume", GUILayout.Height(buttonHeight))){
			GameStore.Get().ForceConsume();
		}

		GUILayout.EndArea();
	}

	/// <summary>
	/// Nothing in this class calls this; the status it receives is shown by the Status label.
	/// </summary>
	private void OnUpdateStatus(GameStore.Status status){
		this.status = status;
	}
}
