using UnityEngine;

public class Prefs {

    private static Prefs ins;

    public static Prefs Get() {
        if(ins == null) {
            ins = new Prefs();
        }
        return ins;
    }

    public string GetString(string key, string defaultValue) {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public void SetString(string key, string value) {
        PlayerPrefs.SetString(key, value);
    }

    public int GetInt(string key, int defaultValue) {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public void SetInt(string key, int value) {
        PlayerPrefs.SetInt(key, value);
    }

    public bool Contains(string key) {
        return PlayerPrefs.HasKey(key);
    }

    public void DeleteAll() {
        PlayerPrefs.DeleteAll();
    }
}
