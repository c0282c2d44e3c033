using UnityEngine;

/// <summary>
/// A tappable item of a screen; its collider takes the tap.
/// </summary>
public class GUIItem : MonoBehaviour
{
    public GUIItemsManager _itemsManager;

    private void OnMouseDown()
    {
        if (this._itemsManager != null)
        {
            this._itemsManager.OnSelectedEvent(this);
        }
    }
}
