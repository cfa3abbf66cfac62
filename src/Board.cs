using UnityEngine;

public class Board : MonoBehaviour {

    public static Board instance;

    public Type type;
    public Amount amount;
    public Size size;
    public int movements = 0;

    private float startTime;
    private float endTime = -1;

    void Awake() {
        instance = this;
    }

    void Start() {
        Game game = Game.Get();
        type = game.type;
        amount = game.amount;
        size = game.size;
        startTime = Time.time;
    }

    public float GetTotalTime() {
        return (endTime < 0 ? Time.time : endTime) - startTime;
    }

    void OnMove() {
        movements++;
    }

    void OnSolved() {
        endTime = Time.time;
        Ranking.Position pos = new Ranking.Position();
        pos.type = type;
        pos.amount = amount;
        pos.size = size;
        pos.moves = movements;
        pos.time = GetTotalTime();
        int index = Ranking.Get().Register(pos);
        WinnerPopup popup = UIPopupManager.Get().Show<WinnerPopup>();
        popup.index = index;
    }

    public enum Type { Colors, Symbols };
    public enum Amount { Few, Many };
    public enum Size { Small, Large };
}
