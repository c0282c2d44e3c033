/*
 * Inspector-editable settings for a cell: prefab, top and bottom spacing, size and offset.
 */
using System;
using UnityEngine;

// ===========  CellDataStruct Class =========== //
[Serializable]
public class CellDataStruct
{
    public GameObject _CellPrefab;

    public float _CellSpacingTop;

    public float _CellSpacingBottom;

    public Vector2 _CellSize;
    public Vector3 _Offset;
}
