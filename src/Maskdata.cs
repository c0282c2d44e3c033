/*
 * Serializable settings for a mask: prefab, scale and relative position.
 */
using System;
using UnityEngine;

[Serializable]
public class Maskdata
{
    public GameObject _MaskPrefab;
    public Vector3 _MaskScale;
    public Vector3 _MaskRelativePosition;
}
