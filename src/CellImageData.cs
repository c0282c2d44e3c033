/*
 * Serializable settings for a cell image: prefab, download URL, texture and button flag.
 */
using System;
using UnityEngine;

[Serializable]
public class CellImageData
{
    public GameObject _CellImagePrefab;
    public string _DownloadUrl;
    public Texture _PredefinedTexture;
    public bool _IsButton;
}
