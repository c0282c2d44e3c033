/*
 * Feeds a CTableView with a data string. When offline capability and a storage name are both set,
 * it keeps that string in PlayerPrefs under that name. Init finds the table view and refills it
 * from the stored string. Later FillTableViewWithData calls clear the table, save the new string
 * and fill it again.
 */
using UnityEngine;

public class CTableViewDelegate : MonoBehaviour
{
    public CTableView _TableView;
    public string _StorageName = string.Empty;
    public bool _OfflineCapability = false;
    protected string _TableViewData = null;

    // Use this for initialization
    private void Start()
    {
    }

    public void Init()
    {
        if (this._TableView == null)
        {
            this._TableView = this.GetComponent<CTableView>();
        }

        if (this._TableView == null)
        {
            Debug.Log("TableView Component Missing");
        }

        // With an empty storage name nothing is looked up, so no saved data is restored.
        bool keyPresent = false;
        if (this._StorageName != string.Empty)
        {
            keyPresent = PlayerPrefs.HasKey(this._StorageName);
        }

        if (this._OfflineCapability && keyPresent)
        {
            this._TableViewData = PlayerPrefs.GetString(this._StorageName);
            if (this._TableViewData != null)
            {
                this.FillTableViewWithData(this._TableViewData, 0);
            }
        }
    }

    public void Clear()
    {
        this._TableView.Clear();
    }

    public virtual void FillTableViewWithData(string pString, int val)
    {
        // Null or empty data leaves the current rows and the saved string untouched.
        if ((pString == null) || (pString == string.Empty))
        {
            return;
        }

        if (this._TableView != null)
        {
            this.Clear();
            this._TableViewData = pString;
            this.Save();
            this._TableView.FillWithData(pString);
        }
    }

    public void Save()
    {
        if (this._StorageName != string.Empty && this._OfflineCapability)
        {
            PlayerPrefs.SetString(this._StorageName, this._TableViewData);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
