/*
 * Base class of the tests: the constructor resets shared static state and captures console output,
 * and Run replays host commands; parallel runs are off because that state is static.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh: the host's scene, no saved settings, an unpaid store.
public class Scene {
    protected StringWriter log = new StringWriter();

    public Scene() {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Store.paid = false;
        Debug.isDebugBuild = false;
        Host.Load();
    }

    protected string Run(params string[] commands) {
        // Only the output written during these commands is returned, by cutting the log at its
        // earlier length.
        int start = log.ToString().Length;
        foreach(string command in commands) {
            Host.Command(command);
        }
        return log.ToString().Substring(start);
    }

    protected static string Text(string name) {
        return GameObject.Find(name).GetComponent<UILabel>().text;
    }
}
