/*
 * Static helpers for Unity prefab instantiation, clearing and destroying objects, and simple
 * string formatting and placeholder substitution.
 */
using System;

using System.Collections.Generic;
using Object = UnityEngine.Object;

using UnityEngine;

public static class Utils {
	public static T Instantiate<T>(GameObject prefab) where T : Component {
		GameObject inst = UnityEngine.Object.Instantiate(prefab) as GameObject;
		// Keeps the prefab's name instead of Unity's "(Clone)" suffix; the result is null if the
		// instance has no T component.
		inst.name = prefab.name;
		return inst.GetComponent<T>();
	}

	public static Vector3 SetZ(this Vector3 v, float z) {
		v.z = z;
		return v;
	}

	public static void CleanUp(GameObject obj) {
		// Children are copied first because unparenting them changes the transform's child list
		// during enumeration.
		List<Transform> list = new List<Transform>();
		foreach (Transform t in obj.transform) {
			list.Add(t);
		}
		foreach (Transform t in list) {
			// Detaching removes the child from the hierarchy at once, since Destroy only takes
			// effect later in the frame.
			t.parent = null;
			GameObject.Destroy(t.gameObject);
		}
	}

	public static void DestroyImmediate<T>() where T : Component {
		T obj = GameObject.FindObjectOfType(typeof(T)) as T;
		if (obj) {
			GameObject.DestroyImmediate(obj.gameObject);
		}
	}

	public static string ToString(object obj) {
		if (obj == null)
			return "null";

		if (obj is Dictionary<string, string>) {
			Dictionary<string, string> t = obj as Dictionary<string, string>;
			string s = "[";
			foreach (KeyValuePair<string, string> kv in t) {
				s += kv.Key + "=" + kv.Value + ", ";
			}
			// Drops the trailing ", ", so {a=1} gives "[a=1, " and then "[a=1]".
			if (s.Length > 1)
				return s.Substring(0, s.Length - 2) + "]";
			else
				return "[]";
		} else {
			return obj.ToString();
		}
	}

	public static string Replace(string msg, params object[] keysAndValues) {
		// Keys and values alternate and are applied in order, so ("hi :n", "n", "Bo") gives "hi
		// Bo"; a final unpaired key is ignored.
		for (int i = 0; i < keysAndValues.Length - 1; i += 2) {
			string k = ":" + Convert.ToString(keysAndValues[i]);
			string v = Convert.ToString(keysAndValues[i + 1]);
			msg = msg.Replace(k, v);
		}
		return msg;
	}
}
