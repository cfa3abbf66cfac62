/*
 * AskForRate sets up a UnityRate from Conf and its inspector thresholds at Start and, when Check
 * returns true, opens AskForRatePopup and hands it that UnityRate. Each of the popup's three
 * buttons calls one UnityRate action and then closes the top popup.
 */
using UnityEngine;

public class AskForRate : MonoBehaviour {

    private UnityRate rate;
    private bool debug = Conf.debug;

    /// <summary>
    /// Thresholds passed to UnityRate as is; their meaning is decided by UnityRate.Check.
    /// </summary>
    public int minCount = 15;
    public int minDays = 15;
    public int askLaterDays = 7;

    // Use this for initialization
    void Start() {
        if(debug) {
            Debug.Log("AskForRate checking");
        }
        rate = new UnityRate();
        rate.appId = Conf.GetRateAppId();
        rate.version = Conf.GetBuildVersion();
        rate.minCount = minCount;
        rate.minDays = minDays;
        rate.askLaterDays = askLaterDays;
        rate.debug = debug;

        if(rate.Check()) {
            if(debug) {
                Debug.Log("AskForRate opening popup");
            }
            AskForRatePopup popup = UIPopupManager.Get().Show<AskForRatePopup>();
            popup.rate = rate;
        }
    }
}

public class AskForRatePopup : MonoBehaviour {
    /// <summary>
    /// Assigned by AskForRate right after the popup is shown.
    /// </summary>
    public UnityRate rate;
    
    void OnClickRate() {
        rate.SendToRating();
        UIPopupManager.Get().Close();
    }

    void OnClickNo() {
        rate.DisableRate();
        UIPopupManager.Get().Close();
    }

    void OnClickLater() {
        rate.AskLater();
        UIPopupManager.Get().Close();
    }
}
