// Stand-in for the Unity engine's player loop and services (Debug, Time, Screen, Application,
// PlayerPrefs, GUILayout): a fixed step of 1/30 s of game time, so runs repeat exactly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine {
    public static class PlayerLoop {
        public const float step = 1f / 30;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        static List<Routine> routines = new List<Routine>();
        static int frame;
        public static List<string> gui = new List<string>();
        public static string pressed;

        internal class Routine {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        public static IEnumerable<GameObject> Roots() {
            return objects.FindAll(go => go.Live && go.transform.parent == null);
        }

        // One frame: the input of the frame (a command of the host), Start, Update, coroutines,
        // OnGUI, the end of the frame.
        public static void Frame(Action input = null) {
            frame++;
            Time.time = frame * step;
            Time.deltaTime = step;
            if(input != null) {
                input();
            }
            Each("Start", true);
            Each("Update", false);
            Resume(false);
            // OnGUI runs for the frame's input event, then again to draw.
            Each("OnGUI", false);
            pressed = null;
            gui.Clear();
            Each("OnGUI", false);
            Resume(true);
            EndOfFrame();
        }

        public static void Wait(float seconds) {
            for(int i = 0; i < Mathf.RoundToInt(seconds / step); i++) {
                Frame();
            }
        }

        // Start runs once before the first Update; inactive objects get neither, nor OnGUI.
        static void Each(string message, bool starting) {
            foreach(GameObject go in objects.ToArray()) {
                foreach(Component c in go.components.ToArray()) {
                    if(go.Live && c.awoken && c.started != starting) {
                        c.started = true;
                        c.Receive(message, null);
                    }
                }
            }
        }

        public static void Broadcast(string message, object value) {
            foreach(GameObject go in objects.ToArray()) {
                if(go.Live) {
                    go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        internal static void Step(Routine r) {
            r.frame = frame;
            if(r.body.MoveNext()) {
                WaitForSeconds wait = r.body.Current as WaitForSeconds;
                r.until = wait == null ? 0 : Time.time + wait.seconds - 0.001f;
                routines.Add(r);
            }
        }

        // Resumes after null on the next frame, after WaitForSeconds in game time, and after
        // WaitForEndOfFrame at the end of the frame; an inactive owner ends its coroutines.
        static void Resume(bool endOfFrame) {
            foreach(Routine r in routines.ToArray()) {
                object current = r.body.Current;
                bool due = current is WaitForEndOfFrame ? endOfFrame
                    : !endOfFrame && r.frame < frame && Time.time >= r.until;
                bool live = r.owner.gameObject.Live;
                if(!live || due) {
                    routines.Remove(r);
                }
                if(live && due) {
                    Step(r);
                }
            }
        }

        // Destroy takes effect here, at the end of the frame.
        public static void EndOfFrame() {
            foreach(Object o in doomed.ToArray()) {
                Object.DestroyImmediate(o);
            }
            doomed.Clear();
        }

        // Forgets the whole scene, its coroutines and its clock, as a fresh start does.
        public static void Unload() {
            foreach(GameObject go in objects) {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            frame = 0;
            Time.time = 0;
            Application.loadedLevelName = null;
        }
    }

    public static class Debug {
        public static bool isDebugBuild;

        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message) {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message) {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Time {
        public static float time, deltaTime;
    }

    public static class Screen {
        public static int width = 1280, height = 800;
    }

    public static class Application {
        public static string loadedLevelName;

        // No scene can be loaded here: the level's name is recorded and logged.
        public static void LoadLevel(string name) {
            loadedLevelName = name;
            Debug.Log("LoadLevel " + name);
        }
    }

    public static class PlayerPrefs {
        static readonly string path = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json");
        static Dictionary<string, string> prefs = File.Exists(path)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path))
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) {
            return prefs.ContainsKey(key) ? prefs[key] : defaultValue;
        }

        public static void SetString(string key, string value) {
            prefs[key] = value;
            Save();
        }

        public static int GetInt(string key, int defaultValue) {
            return int.Parse(GetString(key, defaultValue.ToString()));
        }

        public static void SetInt(string key, int value) {
            SetString(key, value.ToString());
        }

        public static bool HasKey(string key) {
            return prefs.ContainsKey(key);
        }

        public static void DeleteAll() {
            prefs.Clear();
            Save();
        }

        public static void Save() {
            File.WriteAllText(path, JsonConvert.SerializeObject(prefs));
        }
    }

    public struct Rect {
        public Rect(float x, float y, float width, float height) {
        }
    }

    public class GUILayoutOption {
    }

    // Records the labels and buttons of the frame; a button is pressed by its label.
    public static class GUILayout {
        public static void BeginArea(Rect screenRect) {
        }

        public static void EndArea() {
        }

        public static void Label(string text) {
            PlayerLoop.gui.Add("[" + text + "]");
        }

        public static bool Button(string text, params GUILayoutOption[] options) {
            PlayerLoop.gui.Add("(" + text + ")");
            return text == PlayerLoop.pressed;
        }

        public static GUILayoutOption Height(float height) {
            return new GUILayoutOption();
        }
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame {
    }
}
