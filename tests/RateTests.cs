/*
 * Simulates fresh launches to check when the rate popup appears and that any answer stops further
 * asking.
 */
using UnityEngine;
using Xunit;

public class RateTests : Scene {
    /// <summary>
    /// Unloading and rebuilding the scene stands for a new launch; the single frame runs Start, so
    /// the popup exists afterwards only if the check passed.
    /// </summary>
    static bool Launch(int minCount, int minDays) {
        PlayerLoop.Unload();
        Host.BuildScene();
        AskForRate rate = GameObject.Find("AskForRate").GetComponent<AskForRate>();
        rate.minCount = minCount;
        rate.minDays = minDays;
        rate.askLaterDays = 1;
        PlayerLoop.Frame();
        return GameObject.Find("AskForRatePopup");
    }

    [Fact]
    public void AsksOnlyOnceLaunchesAndDaysAreReached() {
        PlayerPrefs.DeleteAll();
        Assert.False(Launch(3, 0));
        Assert.False(Launch(3, 0));
        // The third launch reaches the count of 3 but needs a day since the first launch, which
        // has not passed; the fourth, needing 0 days, asks.
        Assert.False(Launch(3, 1));
        Assert.True(Launch(3, 0));
    }

    [Theory]
    [InlineData("RateButton")]
    [InlineData("NoButton")]
    [InlineData("LaterButton")]
    public void EachAnswerClosesThePopupAndTheNextLaunchDoesNotAsk(string button) {
        Assert.True(Launch(1, 0));
        string output = Run("click " + button);
        Assert.Null(GameObject.Find("AskForRatePopup"));
        Assert.Equal(button == "RateButton", output.Contains("UnityRate opening the store page of com.cubes.puzzle"));
        Assert.False(Launch(1, 0));
    }
}
