/*
 * Builds the coin shop scene in code and lets the host click items by name. Build makes a camera
 * and inactive template objects for the shop and popup screens, each with named child items, and
 * gives the sub-screen its own ScreenManager, which loads it at once. It then hands the shop and
 * popup templates to the main ScreenManager and loads the shop. Click only records a screen point;
 * the engine's next frame turns that point into a tap on whatever collider lies under it.
 */
using UnityEngine;

/// <summary>
/// The coin shop scene, built in code where the engine would load it from the scene file.
/// </summary>
public static class CoinShopScene
{
    /// <summary>
    /// Builds the camera, the screen prefabs and their screen managers, then opens the coin shop.
    /// </summary>
    public static ScreenManager Build()
    {
        GameObject mainCamera = new GameObject("Main Camera");
        // At -10 on z, the camera looks along +z, so the items placed at z 0 sit ten units in
        // front of it.
        mainCamera.transform.position = new Vector3(0, 0, -10);
        mainCamera.AddComponent<Camera>();

        GameObject shop = Prefab("CoinPurchaseScreen");
        CoinPurchaseScreenManager shopManager = shop.AddComponent<CoinPurchaseScreenManager>();
        shopManager._removeAdsText = Text(shop, "RemoveAdsText");
        shopManager._totalCoinsText = Text(shop, "TotalCoinsText");
        shopManager.totalCoin = Text(shop, "TotalCoin");
        Item(shop, "BackBG", new Vector3(-5, 4, 0));
        for (int n = 1; n <= 6; n++)
        {
            // The six bars make two columns of three rows, using integer division for the row. For
            // n=1, x is -2.5 and y is 2. For n=2, x is 2.5 and y is 2. For n=3, (3-1)/2 is 1, so y
            // is 0.5. For n=5, (5-1)/2 is 2, so y is -1.
            Item(shop, "BarBack" + n, new Vector3(n % 2 == 1 ? -2.5f : 2.5f, 2 - (n - 1) / 2 * 1.5f, 0));
        }
        Item(shop, "GetNowRemoveAdds", new Vector3(0, -3.5f, 0));

        GameObject popup = Prefab("BallSelectionPopupScreen");
        // The background is the popup's only item. It is also stored on its BlankScreen.
        popup.AddComponent<BlankScreen>().MainBackGround = Item(popup, "MainBackGround", new Vector3(0, 0, 0));

        GameObject subScreen = Prefab("BallSelectionSubScreen");
        subScreen.AddComponent<BallSelectionSubScreenManager>();
        // The sub-screen has its own manager and is loaded here, apart from the main manager, so
        // replacing the main manager's screen leaves it in place.
        ScreenManager subScreenManager = new GameObject("SubScreenManager").AddComponent<ScreenManager>();
        subScreenManager._screenPrefabs = new GameObject[] { subScreen };
        subScreenManager.LoadScreen("BallSelectionSubScreen");

        ScreenManager screenManager = new GameObject("ScreenManager").AddComponent<ScreenManager>();
        // LoadScreen finds a template by GameObject name, so each name given to Prefab must match
        // a string passed to LoadScreen.
        screenManager._screenPrefabs = new GameObject[] { shop, popup };
        screenManager.LoadScreen("CoinPurchaseScreen");
        return screenManager;
    }

    /// <summary>
    /// Clicks the screen where the active item of that name is; the click lands on the next frame.
    /// </summary>
    public static bool Click(string itemName)
    {
        GameObject item = GameObject.Find(itemName);
        if (item == null)
        {
            return false;
        }
        // The point is only queued. Engine.Frame raycasts from it on the next frame and calls
        // OnMouseDown on the collider's behaviours.
        Input.Click(Camera.main.WorldToScreenPoint(item.transform.position));
        return true;
    }

    private static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    private static GUIText Text(GameObject screen, string name)
    {
        GameObject text = new GameObject(name);
        text.transform.parent = screen.transform;
        return text.AddComponent<GUIText>();
    }

    private static GameObject Item(GameObject screen, string name, Vector3 position)
    {
        GameObject item = new GameObject(name);
        item.transform.parent = screen.transform;
        item.transform.position = position;
        // A BoxCollider's box follows the transform's scale, so each item's tap area is twice as
        // wide as it is high.
        item.transform.localScale = new Vector3(2, 1, 1);
        item.AddComponent<BoxCollider>();
        item.AddComponent<GUIItem>();
        return item;
    }
}
