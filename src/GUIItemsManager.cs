using UnityEngine;

public enum eGUI_ITEMS_MANAGER_STATE
{
    Entering,
    Settled
}

/// <summary>
/// Base of a screen's manager. The entry has no animation assets, so Init ends it at once.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
    public ScreenManager _screenManager;

    public eGUI_ITEMS_MANAGER_STATE meState = eGUI_ITEMS_MANAGER_STATE.Entering;

    /// <summary>
    /// Hands each GUIItem of the screen this manager, then settles and reports the entry completed.
    /// </summary>
    public void Init()
    {
        foreach (GUIItem item in this.GetComponentsInChildren<GUIItem>())
        {
            item._itemsManager = this;
        }
        this.meState = eGUI_ITEMS_MANAGER_STATE.Settled;
        this.OnEntryAnimationCompleted();
    }

    public virtual void OnSelectedEvent(GUIItem item)
    {
    }

    public virtual void OnEntryAnimationCompleted()
    {
    }
}
