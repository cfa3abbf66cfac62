/*
 * Button message component that looks up its target by name at the end of a frame instead of using
 * an assigned reference.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("NGUI/Ext/Button Message by Name")]
public class UIButtonMessageByName : UIButtonMessage {

    public string targetName;
	
    void Awake() {
        SendMessage("Resolve");
    }

    IEnumerator Resolve() {
        // Waiting for the end of the frame lets objects created during this frame exist before
        // GameObject.Find, which only finds active objects, runs.
        yield return new WaitForEndOfFrame();
        target = GameObject.Find(targetName);
        if(target == null) {
            Debug.LogWarning("Could not found obj '" + targetName + "'");
        }
    }
}
