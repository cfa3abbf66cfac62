/*
 * Scene-persistent singleton that sends analytics events to NerdFlurry. The session opens on Awake
 * and when the app resumes, and closes on pause, quit or destroy; sessionOpen keeps these
 * transitions from repeating. Log copies the arguments with null values replaced by empty strings
 * before sending, and turns any exception into a warning.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Logger : MonoBehaviour {

    /// <summary>
    /// Get checks this flag, not ins, so a Logger is created at most once per run.
    /// </summary>
    static bool created = false;

    private static Logger ins = null;
    public static Logger Get() {
        if(!created) {
            if(Conf.debug) {
                Debug.Log("Creating Logger");
            }
            created = true;
            GameObject game = new GameObject("Logger");
            DontDestroyOnLoad(game);
            ins = game.AddComponent<Logger>();
        }
        return ins;
    }

    NerdFlurry flurry;
    bool sessionOpen = false;


    public void End(String eventName) {
        if(Conf.debug) {
            Debug.Log("Ending event " + eventName);
        }
        // Unlike Log, this call has no try/catch.
        flurry.EndTimedEvent(eventName);
    }

    public void Log(String eventName, Dictionary<String, String> args, bool timed) {
        try {
            // Sanitize builds a new dictionary, so the caller's dictionary is not changed; a null
            // args throws here and is caught below.
            args = Sanitize(args);
            if(Conf.debug) {
                Debug.Log("Loggin " + eventName + " with params " + Utils.ToString(args) + " timed: " + timed);
            }
            flurry.LogEvent(eventName, args, timed);
        } catch(Exception e) {
            Debug.LogWarning(e);
        }
    }

    void Awake() {
        OpenSession();
    }

    void OpenSession() {
        if(sessionOpen) {
            return;
        }

        if(Conf.debug) {
            Debug.Log("Starting flurry");
        }
        // Each time a session opens, a new NerdFlurry instance is created.
        flurry = new NerdFlurry();
        flurry.StartSession(Conf.flurryApiKey, Conf.debug);
        sessionOpen = true;
    }

    void CloseSession() {
        if(!sessionOpen) {
            return;
        }
        
        if(Conf.debug) {
            Debug.Log("End flurry");
        }
        flurry.EndSession();
        sessionOpen = false;
    }

    void OnDestroy() {
        CloseSession();
    }

    void OnApplicationQuit() {
        CloseSession();
    }

    /// <summary>
    /// Pausing ends the session and resuming starts a new one.
    /// </summary>
    void OnApplicationPause(bool paused) {
        if(paused) {
            CloseSession();
        } else {
            OpenSession();
        }
    }

    /// <summary>
    /// Keeps every key and maps null values to String.Empty.
    /// </summary>
    Dictionary<String, String> Sanitize(Dictionary<String, String> args) {
        Dictionary<String, String> sanitized = new Dictionary<String, String>();
        foreach(KeyValuePair<String, String> entry in args) {
            if(entry.Value == null) {
                sanitized[entry.Key] = String.Empty;
            } else {
                sanitized[entry.Key] = entry.Value;
            }
        }
        return sanitized;
    }
}
