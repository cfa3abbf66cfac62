using UnityEngine;

public class Game : MonoBehaviour {

    private static Game ins;

    public Board.Type type;
    public Board.Amount amount;
    public Board.Size size;

    public static Game Get() {
        if(ins == null) {
            GameObject go = new GameObject(typeof(Game).Name);
            ins = go.AddComponent<Game>();
            DontDestroyOnLoad(go);
        }
        return ins;
    }

    void Awake() {
        ins = this;
    }

    void OnFinish() {
        App.Get().LoadMenu();
    }
}
