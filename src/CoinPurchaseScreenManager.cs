/*
 * Coin purchase screen: Start registers the static instance, runs Init, hides banner ads via the
 * external handler, finds the ball selection subscreen and picks the promo text from the game
 * manager's ad flag. Each frame it pulses that text's alpha and handles the back key, and bar
 * items start numbered in-app purchases.
 */
using System;
using UnityEngine;

public class CoinPurchaseScreenManager : GUIItemsManager
{
    public static CoinPurchaseScreenManager instance;

    private BallSelectionSubScreenManager _sBallSelectionSubScreenManager;

    private GameManager _gamemanager;

    public GUIText _removeAdsText;

    public GUIText _totalCoinsText;

    public bool isTrue;

    private bool _isAndroidBack;

    public GUIText totalCoin;

    private void Start()
    {
        CoinPurchaseScreenManager.instance = this;
        this.Init();
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
        // The clone must already exist in the scene; otherwise Find returns null and GetComponent
        // throws.
        this._sBallSelectionSubScreenManager = GameObject.Find("BallSelectionSubScreen(Clone)").GetComponent<BallSelectionSubScreenManager>();
        this._gamemanager = GameManager.GetInstance();
        if (this._gamemanager.checkingAdd)
        {
            this._removeAdsText.text = "REMOVE ADS WITH ANY PURCHASE";
        }
        else
        {
            this._removeAdsText.text = "Checkout for more games from Pixelgrove Studios";
        }
    }

    private void Update()
    {
        // isTrue flips only when alpha hits exactly 1 or 0, which MoveTowards reaches, so the text
        // fades out over 0.5 s and back in over about 0.33 s, looping.
        if (this._removeAdsText.color.a == 1f)
        {
            this.isTrue = true;
        }
        else if (this._removeAdsText.color.a == 0f)
        {
            this.isTrue = false;
        }
        if (this.isTrue)
        {
            Color color = this._removeAdsText.color;
            color.a = Mathf.MoveTowards(color.a, 0f, 2f * Time.deltaTime);
            this._removeAdsText.color = color;
        }
        else
        {
            Color color = this._removeAdsText.color;
            color.a = Mathf.MoveTowards(color.a, 1f, 3f * Time.deltaTime);
            this._removeAdsText.color = color;
        }
        // _isAndroidBack is set after the entry animation and cleared once used, so Escape loads
        // the popup at most once per entry.
        if (Input.GetKeyDown(KeyCode.Escape) && this._isAndroidBack)
        {
            this._screenManager.LoadScreen("BallSelectionPopupScreen");
            this._isAndroidBack = false;
        }
    }

    public override void OnEntryAnimationCompleted()
    {
        this._isAndroidBack = true;
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (item.name == "BackBG")
        {
            this._screenManager.LoadScreen("BallSelectionPopupScreen");
        }
        // Each BarBack item passes its digit, 1 to 6, to InAppCalling; the checks are separate
        // ifs, so only the matching name acts.
        if (item.name == "BarBack1")
        {
            this._gamemanager.InAppCalling(1);
        }
        if (item.name == "BarBack2")
        {
            this._gamemanager.InAppCalling(2);
        }
        if (item.name == "BarBack3")
        {
            this._gamemanager.InAppCalling(3);
        }
        if (item.name == "BarBack4")
        {
            this._gamemanager.InAppCalling(4);
        }
        if (item.name == "BarBack5")
        {
            this._gamemanager.InAppCalling(5);
        }
        if (item.name == "BarBack6")
        {
            this._gamemanager.InAppCalling(6);
        }
        if (item.name == "GetNowRemoveAdds")
        {
            return;
        }
    }
}
