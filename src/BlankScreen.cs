/*
 * Screen manager that runs the base Init on Start and ignores selection events unless its state is
 * Settled; OnSelectedEvent also needs a screen manager reference.
 */
using UnityEngine;

public class BlankScreen : GUIItemsManager
{
    public GameObject MainBackGround;

    public GameObject ring;

    public GameObject subscreenmanager;

    private ScreenManager subscreenitemmanager;

    public GameObject gametips;

    private GameObject gearbuttondeactivated;

    private bool tutorial_level;

    private void Start()
    {
        this.Init();
    }

    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        // Logs before the state check, so it fires even while the manager is not Settled.
        Debug.Log(item.name + "here");
        if (this.meState != eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            return;
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (this.meState != eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            return;
        }
        if (this._screenManager == null)
        {
            return;
        }
    }
}
