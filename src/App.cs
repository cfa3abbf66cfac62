using UnityEngine;

public class App {

    private static App ins;

    public static App Get() {
        if(ins == null) {
            ins = new App();
        }
        return ins;
    }

    public bool IsFull() {
        return Prefs.Get().GetInt("app.full", 0) == 1;
    }

    public void ChangeToFullVersion() {
        Prefs.Get().SetInt("app.full", 1);
    }

    public void LoadMenu() {
        Application.LoadLevel("Menu");
    }
}
