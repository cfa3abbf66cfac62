/*
 * Drives the host's scene through clicks and a direct Show call to check how popups stack, close
 * and fail on an unknown name.
 */
using UnityEngine;
using Xunit;

public class PopupTests : Scene {
    [Fact]
    public void SecondPopupStacksInFrontAndCloseTakesTheTopOnly() {
        Run("click PurchaseButton", "click RankingButton");
        // Each stacked popup sits 10 units further forward in z, the first at -10 and the second
        // at -20.
        Assert.Equal(-10, GameObject.Find("PurchasePopup").transform.localPosition.z);
        Assert.Equal(-20, GameObject.Find("RankingPopup").transform.localPosition.z);

        Run("click RankingClose");
        Assert.Null(GameObject.Find("RankingPopup"));
        Assert.NotNull(GameObject.Find("PurchasePopup"));
    }

    [Fact]
    public void NameThatNoPrefabHasOpensNothing() {
        Assert.Null(UIPopupManager.Get().Show("HelpPopup"));
        Assert.Contains("Popup not found by name HelpPopup", log.ToString());
        Assert.False(UIPopupManager.Get().IsVisible());
    }
}
