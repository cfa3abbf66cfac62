/*
 * Walks the purchase popup through buying, restoring, the debug test panel, pause and quit, with
 * Store.paid deciding whether the store succeeds.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Scene {
    /// <summary>
    /// Flurry log line for a started buy; the failed line is derived from it with Replace.
    /// </summary>
    const string Buy = "Flurry LogEvent buy [type=started] timed: False";

    [Fact]
    public void UnpaidBuyIsCanceledAndLogged() {
        Run("click PurchaseButton", "click BuyButton");
        Assert.Equal("Connecting to the store...", Text("Message"));
        // At 1/30 s a step, PlayerLoop.Wait rounds 0.03 s to one frame (0.03 × 30 = 0.9), and the
        // message moves on one stage per such wait.
        Run("wait 0.03");
        Assert.Equal("Waiting for the purchase...", Text("Message"));
        string output = Run("wait 0.03");
        Assert.Equal("The purchase was canceled.", Text("Message"));
        Assert.Contains(Buy.Replace("started", "failed"), output);
        // The started event was written by the earlier Run, so it is sought in the whole log
        // rather than in output.
        Assert.Contains(Buy, log.ToString());
        Assert.False(App.Get().IsFull());

        Run("wait 2");
        Assert.NotNull(GameObject.Find("InfoPanel"));
        Assert.Null(GameObject.Find("Message"));
    }

    [Fact]
    public void PaidBuyMakesTheGameFullAndLoadsTheMenu() {
        Store.paid = true;
        Run("click PurchaseButton", "click BuyButton", "wait 0.1");
        Assert.Equal("Thank you! The full version is yours.", Text("Message"));
        Assert.True(App.Get().IsFull());
        // The menu is not loaded at once; it follows only after the 2 s wait below.
        Assert.Null(Application.loadedLevelName);
        Run("wait 2");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void RestoreIsEmptyUntilSomethingIsOwned() {
        Run("click PurchaseButton", "click RestoreButton", "wait 0.03");
        Assert.Equal("Restoring your purchase...", Text("Message"));
        Run("wait 0.03");
        Assert.Equal("There is no purchase to restore.", Text("Message"));

        Store.paid = true;
        // A paid buy first gives something to restore; the popup is then closed and opened again
        // before restoring.
        Run("wait 2", "click BuyButton", "wait 0.1", "click PurchaseClose", "click PurchaseButton", "click RestoreButton", "wait 0.03");
        Assert.Equal("Your purchase is restored.", Text("Message"));
    }

    [Fact]
    public void TestPanelBuysConsumesAndResets() {
        Store.paid = true;
        Debug.isDebugBuild = true;
        // The scene is loaded again so it is built with the debug flag set.
        Host.Load();
        // gui presses a test panel button by its label; PlayerLoop.gui then holds that frame's
        // labels in brackets.
        Run("gui Buy");
        Assert.Contains("[Status: Connecting]", PlayerLoop.gui);
        Run("wait 0.03");
        Assert.Contains("[Status: Purchasing]", PlayerLoop.gui);
        Run("wait 0.03");
        Assert.Contains("[Status: BuySuccess]", PlayerLoop.gui);
        Assert.Contains("[Full: True]", PlayerLoop.gui);

        Run("gui Consume", "wait 0.1");
        Assert.Contains("[Status: Consumed]", PlayerLoop.gui);

        Run("gui Reset");
        Assert.False(App.Get().IsFull());
    }

    [Fact]
    public void PauseAndQuitEndTheSessionAndQuitClosesTheStore() {
        Run("click PurchaseButton", "click BuyButton", "wait 0.1");
        Assert.Contains("Flurry EndSession", Run("pause"));
        Assert.Contains("Flurry StartSession", Run("resume"));

        // The quit message goes straight to every live object without running a frame.
        PlayerLoop.Broadcast("OnApplicationQuit", null);
        Assert.Equal("The store was closed.", Text("Message"));
    }
}
