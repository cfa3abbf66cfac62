// The host: plays Unity's part. It builds, in code, the one scene that the game's scripts expect,
// then reads typed commands, runs a frame after each and prints the screen.
using System;
using UnityEngine;

public static class Host {
    public static void Main(string[] args) {
        Debug.isDebugBuild = Array.IndexOf(args, "--development") >= 0;
        Load();
        string line;
        while((line = Console.ReadLine()) != null) {
            try {
                if(!Command(line)) {
                    break;
                }
            } catch(Exception e) {
                Debug.LogError(e);
            }
        }
        PlayerLoop.Broadcast("OnApplicationQuit", null);
    }

    public static void Load() {
        PlayerLoop.Unload();
        BuildScene();
        PlayerLoop.Frame();
        Print();
    }

    // Runs one command and the frames after it; false for quit.
    public static bool Command(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if(words.Length == 0) {
            return true;
        }
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        if(target == null && Array.IndexOf(new string[] { "click", "drag", "send" }, words[0]) >= 0) {
            Console.WriteLine("No active object " + (words.Length > 1 ? words[1] : ""));
            return true;
        }
        switch(words[0]) {
            case "click":
                PlayerLoop.Frame(() => target.SendMessage("OnClick"));
                break;
            case "drag":
                PlayerLoop.Frame(() => {
                    target.SendMessage("OnPress", true);
                    target.SendMessage("OnDrag", new Vector2(0, float.Parse(words[2])));
                    target.SendMessage("OnPress", false);
                });
                break;
            case "gui":
                PlayerLoop.Frame(() => PlayerLoop.pressed = line.Trim().Substring(4));
                break;
            case "send":
                PlayerLoop.Frame(() => target.SendMessage(words[2]));
                break;
            case "wait":
                PlayerLoop.Wait(float.Parse(words[1]));
                break;
            case "pause":
            case "resume":
                PlayerLoop.Frame(() => PlayerLoop.Broadcast("OnApplicationPause", words[0] == "pause"));
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("Commands: click NAME, drag NAME DY, gui LABEL, send NAME MESSAGE, wait SECONDS, pause, resume, quit");
                return true;
        }
        Print();
        return true;
    }

    public static void Print() {
        foreach(GameObject go in PlayerLoop.Roots()) {
            Print(go, "");
        }
        Console.WriteLine("gui: " + string.Join(" ", PlayerLoop.gui));
        Console.WriteLine("level: " + Application.loadedLevelName);
        Console.WriteLine("--");
    }

    static void Print(GameObject go, string indent) {
        UILabel label = go.GetComponent<UILabel>();
        Console.WriteLine(indent + go.name
            + (label ? " \"" + label.text + "\"" : "")
            + (go.GetComponent<TestCubeDrag>() ? " rotation " + go.transform.rotation : "")
            + (go.transform.localPosition.z != 0 ? " z " + go.transform.localPosition.z : ""));
        foreach(Transform child in go.transform) {
            if(child.gameObject.activeSelf) {
                Print(child.gameObject, indent + "  ");
            }
        }
    }

    // The scene: a UI root with the popup manager and menu buttons, the game's objects, the
    // dev-only store test panel, two cubes and a quad. Blank placeholders stand for art and sound.
    public static void BuildScene() {
        GameObject root = Add("UI Root", null);
        root.AddComponent<UIRoot>();
        UIPopupManager manager = Add("Popups", root).AddComponent<UIPopupManager>();
        manager.popupPrefabs = new UIPopup[] {
            PurchasePopup(), RankingPopup(), WinnerPopup(), RatePopup(),
            Popup<TutorialPopup>("TutorialPopup", "TutorialClose")
        };
        Add("PurchaseButton", root).AddComponent<OnClickPopup>().popupName = "PurchasePopup";
        Add("RankingButton", root).AddComponent<OnClickPopup>().popupName = "RankingPopup";
        Add("TutorialButton", root).AddComponent<OnClickPopup>().popupName = "TutorialPopup";

        Add("Game", null).AddComponent<Game>();
        Add("Board", null).AddComponent<Board>();
        Add("AskForRate", null).AddComponent<AskForRate>();

        GameObject panel = Prefab("StoreTestGui");
        panel.AddComponent<StoreTestGui>();
        panel.AddComponent<BuildOption>().devOnly = true;
        panel.SetActive(true);

        TestCubeDrag cube1 = Cube("Cube1"), cube2 = Cube("Cube2");
        cube1.other = cube2;
        cube2.other = cube1;

        GameObject quad = Add("Quad", null);
        quad.AddComponent<MeshFilter>().sharedMesh = new Mesh();
        quad.GetComponent<MeshFilter>().sharedMesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
        quad.AddComponent<DebugMesh>();
        PlayerLoop.EndOfFrame();
    }

    static UIPopup PurchasePopup() {
        PurchasePopup popup = (PurchasePopup) Popup<PurchasePopup>("PurchasePopup", "PurchaseClose", "OnClickClose");
        popup.infoPanel = Add("InfoPanel", popup.gameObject);
        Button("BuyButton", popup.infoPanel, "OnClickBuy");
        popup.restoreButton = Button("RestoreButton", popup.infoPanel, "OnClickRestore");
        popup.buyingPanel = Add("BuyingPanel", popup.gameObject);
        popup.buyingMessageLabel = Add("Message", popup.buyingPanel);
        popup.buyingMessageLabel.AddComponent<UILabel>();
        return popup;
    }

    static UIPopup RankingPopup() {
        RankingPopup popup = (RankingPopup) Popup<RankingPopup>("RankingPopup", "RankingClose");
        popup.rankingLabels = Add("Grid", popup.gameObject).AddComponent<UIGrid>();
        popup.rankingLabelPrefab = LabelPrefab("RankingLabel");
        popup.emptyLabel = Add("EmptyLabel", popup.gameObject);
        popup.emptyLabel.AddComponent<UILabel>().text = "No scores yet";
        return popup;
    }

    static UIPopup WinnerPopup() {
        WinnerPopup popup = (WinnerPopup) Popup<WinnerPopup>("WinnerPopup", "WinnerClose");
        popup.scoreLabel = Add("Score", popup.gameObject).AddComponent<UILabel>();
        popup.rankingLabels = Add("Grid", popup.gameObject).AddComponent<UIGrid>();
        popup.rankingLabelPrefab = LabelPrefab("RankingLabel");
        popup.currentRankingLabelPrefab = LabelPrefab("CurrentRankingLabel");
        Add("Highlight", popup.currentRankingLabelPrefab);
        popup.audioWin = new Audio();
        popup.audioWin.clip = new AudioClip();
        popup.audioWin.clip.name = "Win";
        return popup;
    }

    static UIPopup RatePopup() {
        UIPopup popup = Popup<AskForRatePopup>("AskForRatePopup", "RateButton", "OnClickRate");
        Button("NoButton", popup.gameObject, "OnClickNo");
        Button("LaterButton", popup.gameObject, "OnClickLater");
        return popup;
    }

    // A popup prefab, built inactive: a UIPopup with the popup's own script and a first button.
    static UIPopup Popup<T>(string name, string buttonName, string functionName = "Close") where T : Component {
        GameObject go = Prefab(name);
        if(!typeof(UIPopup).IsAssignableFrom(typeof(T))) {
            go.AddComponent<UIPopup>();
        }
        go.AddComponent<T>();
        Button(buttonName, go, functionName);
        return go.GetComponent<UIPopup>();
    }

    // A button that sends its message to the popup it stands in, found by name.
    static GameObject Button(string name, GameObject parent, string functionName) {
        UIButtonMessageByName button = Add(name, parent).AddComponent<UIButtonMessageByName>();
        Transform popup = parent.transform;
        while(popup.parent) {
            popup = popup.parent;
        }
        button.targetName = popup.name;
        button.functionName = functionName;
        return button.gameObject;
    }

    static GameObject LabelPrefab(string name) {
        GameObject go = Prefab(name);
        go.AddComponent<UILabel>();
        return go;
    }

    static TestCubeDrag Cube(string name) {
        TestCubeDrag cube = Add(name, null).AddComponent<TestCubeDrag>();
        cube.rotationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        cube.idleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        cube.neighborCurve = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(1, 0));
        return cube;
    }

    static GameObject Prefab(string name) {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Add(string name, GameObject parent) {
        GameObject go = new GameObject(name);
        if(parent) {
            go.transform.parent = parent.transform;
        }
        return go;
    }
}
