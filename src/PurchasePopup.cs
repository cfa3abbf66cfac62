/*
 * Popup for buying or restoring the full version. Clicking buy or restore makes this object
 * GameStore's listener and starts the request; GameStore then sends OnUpdateStatus, and each
 * status is shown as a localized message on the buying panel. Success shows its message for
 * messageTime seconds and then loads the menu, while failures show theirs for messageTime seconds
 * and then switch back to the info panel.
 */
using UnityEngine;
using System.Collections;

public class PurchasePopup : UIPopup {
    public GameObject infoPanel;
    public GameObject buyingMessageLabel;
    public GameObject buyingPanel;
    public GameObject restoreButton;

    /// <summary>
    /// Delay in seconds, used by both coroutines.
    /// </summary>
    private float messageTime = 2f;

	// Use this for initialization
    void Start() {
        NGUITools.SetActive(infoPanel, true);
        NGUITools.SetActive(buyingPanel, false);
	}

    void OnUpdateStatus(GameStore.Status status) {
        switch(status) {
            case GameStore.Status.Connecting:
                SetMessage(Localization.instance.Get("PurchaseResultConnecting"));
                break;
            case GameStore.Status.FailedToConnect:
                StartCoroutine(ShowFailed(Localization.instance.Get("PurchaseResultFailed")));
                break;
            case GameStore.Status.Purchasing:
                SetMessage(Localization.instance.Get("PurchaseResultWaiting"));
                break;
            // Closed counts as a failure; GameStore also sends it right after FailedToConnect, so
            // the Closed text replaces the failed text.
            case GameStore.Status.Closed:
                StartCoroutine(ShowFailed(Localization.instance.Get("PurchaseResultClosed")));
                break;
            case GameStore.Status.BuySuccess:
                SetMessage(Localization.instance.Get("PurchaseSuccess"));
                StartCoroutine(LoadLevelCoroutine());
                break;
            case GameStore.Status.BuyFailed:
                StartCoroutine(ShowFailed(Localization.instance.Get("PurchaseCanceled")));
                break;
            case GameStore.Status.Restoring:
                SetMessage(Localization.instance.Get("PurchaseRestoring"));
                break;
            case GameStore.Status.RestoreSuccess:
                SetMessage(Localization.instance.Get("PurchaseRestoreSuccess"));
                StartCoroutine(LoadLevelCoroutine());
                break;
            case GameStore.Status.RestoreEmpty:
                StartCoroutine(ShowFailed(Localization.instance.Get("PurchaseRestoreEmpty")));
                break;
            case GameStore.Status.RestoreFailed:
                StartCoroutine(ShowFailed(Localization.instance.Get("PurchaseRestoreFailed")));
                break;
            // None and Consumed end up here.
            default:
                SetMessage(Localization.instance.Get("PurchaseResultUnknown"));
                break;
        }
    }

    IEnumerator LoadLevelCoroutine() {
		yield return new WaitForSeconds(messageTime);
        App.Get().LoadMenu();
    }

    IEnumerator ShowFailed(string msg) {
        SetMessage(msg);
		yield return new WaitForSeconds(messageTime);
        NGUITools.SetActive(infoPanel, true);
        NGUITools.SetActive(buyingPanel, false);
    }

    void OnClickBuy() {
        SetMessage(Localization.instance.Get("PurchaseInitializing"));
        // The listener is set before Buy so that the first status, Connecting, reaches this popup.
        GameStore.Get().listener = gameObject;
        GameStore.Get().Buy();
    }

    void OnClickRestore() {
        SetMessage(Localization.instance.Get("PurchaseInitializing"));
        GameStore.Get().listener = gameObject;
        GameStore.Get().Restore();
    }

    void OnClickClose() {
        Close();
    }

    /// <summary>
    /// Besides setting the text, hides the info panel and shows the buying panel.
    /// </summary>
    void SetMessage(string msg) {
        buyingMessageLabel.GetComponent<UILabel>().text = msg;
        NGUITools.SetActive(infoPanel, false);
        NGUITools.SetActive(buyingPanel, true);
    }
}
