using UnityEngine;

/// <summary>
/// Shows one screen at a time, each a new instance of its screen prefab.
/// </summary>
public class ScreenManager : MonoBehaviour
{
    public GameObject[] _screenPrefabs;

    private GameObject mCurrentScreen;

    public void LoadScreen(string screenName)
    {
        foreach (GameObject prefab in this._screenPrefabs)
        {
            if (prefab.name == screenName)
            {
                if (this.mCurrentScreen != null)
                {
                    Destroy(this.mCurrentScreen);
                }
                this.mCurrentScreen = Instantiate(prefab) as GameObject;
                this.mCurrentScreen.transform.parent = this.transform;
                this.mCurrentScreen.GetComponent<GUIItemsManager>()._screenManager = this;
            }
        }
    }
}
