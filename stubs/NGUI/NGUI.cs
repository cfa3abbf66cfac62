// Stand-in for the NGUI user-interface kit: only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIRoot : MonoBehaviour {
    public int activeHeight = 720;
}

public class UIPanel : MonoBehaviour {
}

public class UILabel : MonoBehaviour {
    public string text;
}

public class UIGrid : MonoBehaviour {
    public void Reposition() {
        transform.children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
    }
}

public class UIButtonMessage : MonoBehaviour {
    public GameObject target;
    public string functionName;

    void OnClick() {
        if(target) {
            target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class NGUITools {
    public static void SetActive(GameObject go, bool state) {
        go.SetActive(state);
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab) {
        GameObject go = (GameObject) UnityEngine.Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        return go;
    }
}

// Reads the game's strings from Localization.txt, one "Key = Value" a line.
public class Localization {
    static Localization ins;
    Dictionary<string, string> strings = new Dictionary<string, string>();

    public static Localization instance {
        get {
            if(ins == null) {
                Localization loaded = new Localization();
                foreach(string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt"))) {
                    string[] pair = line.Split(" = ", 2);
                    loaded.strings[pair[0]] = pair[1];
                }
                ins = loaded;
            }
            return ins;
        }
    }

    public string Get(string key) {
        return strings.ContainsKey(key) ? strings[key] : key;
    }
}
