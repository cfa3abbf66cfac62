// Stand-in for the rating plugin: counts launches and the days since the first one in PlayerPrefs,
// and logs the store page that it would open.
using System;
using UnityEngine;

/// <summary>
/// Check counts calls in PlayerPrefs and returns true once count and days reach the minimums,
/// unless disabled, postponed or this version is rated.
/// </summary>
public class UnityRate {
    public string appId;
    public string version;
    public int minCount;
    public int minDays;
    public int askLaterDays;
    public bool debug;

    public bool Check() {
        int count = PlayerPrefs.GetInt("rate.count", 0) + 1;
        PlayerPrefs.SetInt("rate.count", count);
        if(!PlayerPrefs.HasKey("rate.first")) {
            PlayerPrefs.SetString("rate.first", DateTime.Now.Ticks.ToString());
        }
        bool due = count >= minCount && DaysSince("rate.first") >= minDays && DaysSince("rate.later") >= 0;
        bool asked = PlayerPrefs.GetInt("rate.disabled", 0) == 1 || PlayerPrefs.GetString("rate.rated", "") == version;
        if(debug) {
            Debug.Log("UnityRate launch " + count + ", due " + due + ", asked " + asked);
        }
        return due && !asked;
    }

    public void SendToRating() {
        Debug.Log("UnityRate opening the store page of " + appId);
        PlayerPrefs.SetString("rate.rated", version);
    }

    public void DisableRate() {
        PlayerPrefs.SetInt("rate.disabled", 1);
    }

    public void AskLater() {
        PlayerPrefs.SetString("rate.later", DateTime.Now.AddDays(askLaterDays).Ticks.ToString());
    }

    double DaysSince(string key) {
        long ticks = long.Parse(PlayerPrefs.GetString(key, "0"));
        return (DateTime.Now - new DateTime(ticks)).TotalDays;
    }
}
