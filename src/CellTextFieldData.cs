/*
 * Serializable settings for one cell text field: prefab, local position and scale, color, string,
 * alignment and anchor.
 */
using System;
using UnityEngine;

[Serializable]
public class CellTextFieldData
{
    public GameObject _TextFieldPrefab;
    public Vector3 _LocalPosition;
    public Vector3 _LocalScale;
    public Color _TextFieldColor;
    public string _TextFieldString;
    public TextAlignment _TextFieldAlignment;
    public TextAnchor _TextFieldAnchor;
}
