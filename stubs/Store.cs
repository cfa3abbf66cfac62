// Stand-in for the app store's billing plugin. It answers through the listener on a later frame,
// and unpaid: only a test's own call sets paid to let a purchase through.
using System.Collections;
using UnityEngine;

public class Store : MonoBehaviour, StoreDefinition {
    private static Store ins;

    internal static bool paid = false;

    public bool debug;
    public Listener listener;

    private string owned;
    private int purchases = 0;

    public static Store Get() {
        if(ins == null) {
            GameObject go = new GameObject(typeof(Store).Name);
            ins = go.AddComponent<Store>();
            DontDestroyOnLoad(go);
        }
        return ins;
    }

    public void Initialize(string[] skus) {
        Answer("ready", () => listener.OnReady(new Response { ok = true }));
    }

    public void Purchase(string sku) {
        Answer("purchase " + sku, () => {
            if(paid) {
                owned = sku;
                purchases++;
            }
            listener.OnPurchase(Owned("canceled"));
        });
    }

    public void PurchaseAndConsume(string sku) {
        Purchase(sku);
        Consume(sku, null);
    }

    public void Restore() {
        Answer("restore", () => listener.OnPurchase(Owned("empty")));
    }

    public void Consume(string sku, string token) {
        Answer("consume " + sku, () => {
            bool ok = owned == sku;
            if(ok) {
                owned = null;
            }
            listener.OnConsume(new ConsumeResponse { ok = ok });
        });
    }

    public void Close() {
        listener = null;
    }

    public void SetDebug(bool enabled) {
        debug = enabled;
    }

    PurchaseResponse Owned(string failure) {
        if(owned == null) {
            return new PurchaseResponse { ok = false, code = failure };
        }
        return new PurchaseResponse { ok = true, code = "ok", sku = owned, token = "token-" + purchases };
    }

    void Answer(string request, System.Action answer) {
        StartCoroutine(Later(request, answer));
    }

    IEnumerator Later(string request, System.Action answer) {
        yield return null;
        if(listener != null) {
            if(debug) {
                listener.OnDebug("Store answers " + request);
            }
            answer();
        }
    }

    public interface Listener {
        void OnReady(Response response);
        void OnDebug(string msg);
        void OnInfo(InfoResponse response);
        void OnPurchase(PurchaseResponse response);
        void OnConsume(ConsumeResponse response);
    }

    public class Response {
        public bool ok;
        public string code;

        public override string ToString() {
            return GetType().Name + " ok: " + ok + " code: " + code;
        }
    }

    public class InfoResponse : Response {
    }

    public class PurchaseResponse : Response {
        public string sku;
        public string token;
    }

    public class ConsumeResponse : Response {
    }
}
