using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows each element of a JSON array as a row, one under another, made from _CellData's prefab.
/// </summary>
public class CTableView : MonoBehaviour
{
    public CellDataStruct _CellData;

    // Handed to each cell, which may hit test its buttons with it.
    public GameObject _TableViewCam;

    private List<GameObject> mCells = new List<GameObject>();

    public void FillWithData(string pJSONString)
    {
        FBKit.JSONObject rows = new FBKit.JSONObject(pJSONString);
        float rowHeight = this._CellData._CellSpacingTop + this._CellData._CellSize.y + this._CellData._CellSpacingBottom;
        foreach (FBKit.JSONObject row in rows.list)
        {
            GameObject cell = Instantiate(this._CellData._CellPrefab) as GameObject;
            cell.transform.parent = this.transform;
            cell.transform.localPosition = this._CellData._Offset + new Vector3(0, -this._CellData._CellSpacingTop - this.mCells.Count * rowHeight, 0);
            this.mCells.Add(cell);
            cell.GetComponent<CCell>().initializeWithJSONString(row.print(), this._TableViewCam);
        }
    }

    public void Clear()
    {
        foreach (GameObject cell in this.mCells)
        {
            Destroy(cell);
        }
        this.mCells.Clear();
    }
}
