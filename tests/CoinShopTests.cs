/*
 * Checks the coin shop screen through its scene. Each test resets DeviceServices' banner flag,
 * last asked pack and paid answer, builds the shop and runs one frame so its scripts start. Each
 * Tap goes through CoinShopScene.Click, which must hit the named item, and then runs one frame.
 * The tests cover the banner, the pulsing text, the packs asked of the store and the way back to
 * the ball selection popup.
 */
using UnityEngine;
using Xunit;

public class CoinShopTests : EngineTest
{
    public CoinShopTests()
    {
        DeviceServices.mBannerShown = true;
        DeviceServices.mLastPackAsked = 0;
        DeviceServices.AnswerPaid(false);
        CoinShopScene.Build();
        Engine.Frame();
    }

    static void Tap(string itemName)
    {
        Assert.True(CoinShopScene.Click(itemName));
        Engine.Frame();
    }

    [Fact]
    public void OpeningTheShopHidesTheBannerAndPulsesTheRemoveAdsLine()
    {
        GUIText line = GameObject.Find("RemoveAdsText").GetComponent<GUIText>();
        Assert.False(DeviceServices.mBannerShown);
        Assert.Equal("REMOVE ADS WITH ANY PURCHASE", line.text);
        // The alpha must reach exactly 0 and then exactly 1, each within a limit of 2, so a fade
        // that stops short of either end fails.
        Assert.True(Engine.RunUntil(() => line.color.a == 0f, 2));
        Assert.True(Engine.RunUntil(() => line.color.a == 1f, 2));
    }

    [Fact]
    public void ACoinPackIsAskedOfTheStoreAndOnlyAPaidAnswerRemovesTheAds()
    {
        Tap("BarBack4");
        Assert.Equal(4, DeviceServices.mLastPackAsked);
        Assert.True(GameManager.GetInstance().checkingAdd);
        // From here the store answers as paid, so the next pack request must clear checkingAdd,
        // which the unpaid request for pack 4 left set.
        DeviceServices.AnswerPaid(true);
        Tap("BarBack6");
        Assert.Equal(6, DeviceServices.mLastPackAsked);
        Assert.False(GameManager.GetInstance().checkingAdd);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void BackBGOrEscapeReplacesTheShopByTheBallSelectionPopup(bool tapBackBG)
    {
        if (tapBackBG)
            Tap("BackBG");
        else
        {
            Input.PressKey(KeyCode.Escape);
            Engine.Frame();
        }
        Assert.NotNull(GameObject.Find("BallSelectionPopupScreen(Clone)"));
        Assert.Null(GameObject.Find("CoinPurchaseScreen(Clone)"));
    }

    [Fact]
    public void TheBlankScreenIgnoresTaps()
    {
        Tap("BackBG");
        GameObject popup = GameObject.Find("BallSelectionPopupScreen(Clone)");
        Tap("MainBackGround");
        Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Settled, popup.GetComponent<BlankScreen>().meState);
        Assert.Same(popup, GameObject.Find("BallSelectionPopupScreen(Clone)"));
        Assert.Equal(0, DeviceServices.mLastPackAsked);
    }
}
