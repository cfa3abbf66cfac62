/*
 * Wraps the Store purchase service in a scene-persistent singleton that handles buy and restore
 * requests. Buy and Restore log a start event and call CheckStoreAndRun, which records the request
 * and either initializes the Store, whose OnReady callback then starts it, or starts it at once if
 * a store is already held. Store results come back through the Store.Listener callbacks, which log
 * the outcome, switch the app to the full version on success and report each Status to the
 * listener object through SendMessage("OnUpdateStatus"). The store is closed after a failed
 * connection and on destroy or quit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameStore : MonoBehaviour, Store.Listener {

    /// <summary>
    /// Created lazily by Get.
    /// </summary>
    private static GameStore ins;

    /// <summary>
    /// Receives OnUpdateStatus messages; when unset, statuses are only logged in debug mode.
    /// </summary>
    public GameObject listener;

    private Store store;
    /// <summary>
    /// Set by ForceConsume so that the next OnPurchase consumes the returned item instead of
    /// granting the full version.
    /// </summary>
    private bool forceConsume = false;

    private Request request = Request.None;

    /// <summary>
    /// Copied from Conf.debug when the component is created.
    /// </summary>
    private bool debug = Conf.debug;

    /// <summary>
    /// Creates a new GameObject holding this component and keeps it across scene loads.
    /// </summary>
    public static GameStore Get() {
        if(ins == null) {
            GameObject go = new GameObject(typeof(GameStore).Name);
            ins = go.AddComponent<GameStore>();
            DontDestroyOnLoad(go);
        }
        return ins;
    }

    public void Buy() {
        Dictionary<String, String> evt = new Dictionary<String, String>();
        evt["type"] = "started";
        Logger.Get().Log("buy", evt, false);
        CheckStoreAndRun(Request.Purchase);
    }

    public void Restore() {
        if(debug) {
            Debug.Log("Restore");
        }
        Dictionary<String, String> evt = new Dictionary<String, String>();
        evt["type"] = "started";
        Logger.Get().Log("restore", evt, false);
        CheckStoreAndRun(Request.Restore);
    }

    public void ForceConsume() {
        Debug.Log("Force Consume started");
        forceConsume = true;
        // Calls Store.Get().Restore() directly, so request is left unchanged and no initialization
        // happens here.
        Store.Get().Restore();
    }

    /// <summary>
    /// Called by Store after Initialize; on success it runs the request saved by CheckStoreAndRun.
    /// </summary>
    public void OnReady(Store.Response r) {
        if(r.ok) {
            StartRequest();
        } else {
            UpdateStatus(Status.FailedToConnect);
            CloseStore();
        }
    }

    public void OnDebug(string msg) {
        if(debug) {
            Debug.Log(msg);
        }
    }

    public void OnInfo(Store.InfoResponse response) {
        // empty
    }

    public void OnPurchase(Store.PurchaseResponse response) {
        if(debug) {
            Debug.Log("OnPurchase " + response.ok);
        }

        // The flag is cleared whatever the result, and no status or log event is produced on this
        // path.
        if(forceConsume) {
            forceConsume = false;
            if(response.ok) {
                Store.Get().Consume(response.sku, response.token);
            }
            return;
        }
        
        if(response.ok) {
            App.Get().ChangeToFullVersion();
            // The same callback reports both purchases and restores; the saved request decides
            // which event and status are emitted.
            if(request == Request.Restore) {
                Dictionary<String, String> evt = new Dictionary<String, String>();
                evt["type"] = "success";
                Logger.Get().Log("restore", evt, false);
                UpdateStatus(Status.RestoreSuccess);
            } else {
                Dictionary<String, String> evt = new Dictionary<String, String>();
                evt["type"] = "success";
                Logger.Get().Log("buy", evt, false);
                UpdateStatus(Status.BuySuccess);
            }
        } else {
            if(request == Request.Restore) {
                // A failed restore with code "empty" is reported as RestoreEmpty; any other
                // restore failure becomes RestoreFailed.
                if(response.code == "empty") {
                    Dictionary<String, String> evt = new Dictionary<String, String>();
                    evt["type"] = "empty";
                    Logger.Get().Log("restore", evt, false);
                    UpdateStatus(Status.RestoreEmpty);
                } else {
                    Dictionary<String, String> evt = new Dictionary<String, String>();
                    evt["type"] = "failed";
                    Logger.Get().Log("restore", evt, false);
                    UpdateStatus(Status.RestoreFailed);
                }
            } else {
                Dictionary<String, String> evt = new Dictionary<String, String>();
                evt["type"] = "failed";
                Logger.Get().Log("buy", evt, false);
                UpdateStatus(Status.BuyFailed);
            }
        }
    }

    public void OnConsume(Store.ConsumeResponse response) {
        if(debug) {
            Debug.Log("Consumed " + response);
        }
        UpdateStatus(Status.Consumed);
    }

    void OnDestroy() {
        CloseStore();
    }

    /// <summary>
    /// After closing, store is null, so the next CheckStoreAndRun initializes again; Closed is
    /// reported only when a store was held.
    /// </summary>
    void CloseStore() {
        if(store) {
            if(debug) {
                Debug.Log("Closing store");
            }
            store.Close();
            store = null;
            UpdateStatus(Status.Closed);    
        }
    }

    void OnApplicationQuit() {
        CloseStore();
    }
    
    void StartPurchase() {
        UpdateStatus(Status.Purchasing);
        // Only the first SKU from Conf.GetSkus() is purchased.
        Store.Get().Purchase(Conf.GetSkus()[0]);
    }

    void StartRestore() {
        UpdateStatus(Status.Restoring);
        Store.Get().Restore();
    }

    void UpdateStatus(GameStore.Status status) {
        if(debug) {
            Debug.Log("GameStore UpdateStatus " + status);
        }
        if(listener) {
            listener.SendMessage("OnUpdateStatus", status);
        }
    }
    
    void CheckStoreAndRun(Request request) {
        if(debug) {
            Debug.Log("CheckStoreAndRun for " + request);
        }
        // The request is saved before initializing, so OnReady can start it once the connection is
        // ready.
        this.request = request;
        if(store == null) {
            if(debug) {
                Debug.Log("Initializing store");
            }
            store = Store.Get();
            store.debug = debug;
            store.listener = this;
            store.Initialize(Conf.GetSkus());
            UpdateStatus(Status.Connecting);
        } else {
            StartRequest();
        }
    }

    void StartRequest() {
        if(request == Request.Purchase) {
            StartPurchase();
        } else if(request == Request.Restore) {
            StartRestore();
        } else {
            // Request.None reaching here is only logged.
            Debug.Log("Cant start a request" + request);
        }
    }

    public enum Request { None, Purchase, Restore };
    public enum Status { None ,Connecting, Purchasing, Closed, FailedToConnect, BuySuccess, BuyFailed, Consumed, Restoring, RestoreSuccess, RestoreFailed, RestoreEmpty };
}
