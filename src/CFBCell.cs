/*
 * Shows one leaderboard-style row. initializeWithJSONString parses a JSON string into _jsonObject.
 * refreshData copies its Name, Score, UserId and Rank fields into the text fields. A coroutine
 * downloads the Picture URL into _ImageField1. Start sets the text colors and the second image,
 * then also calls refreshData, so the row fills whether Start runs before or after the JSON
 * arrives.
 */
using System.Collections;
using UnityEngine;

public class CFBCell : CCell
{
    /// <summary>
    /// Null until initializeWithJSONString runs, and refreshData does nothing while it is null.
    /// </summary>
    private FBKit.JSONObject _jsonObject;

    private string mImageURL = string.Empty;

    void Start()
    {
        if (_Textfield1 != null)
        {
            _Textfield1.renderer.material.color = _TextField1Color;
        }

        if (_Textfield2 != null)
        {
            _Textfield2.renderer.material.color = _TextField2Color;
        }

        if (_Textfield3 != null)
        {
            _Textfield3.renderer.material.color = _TextField3Color;
        }

        if (_Textfield4 != null)
        {
            _Textfield4.renderer.material.color = _TextField4Color;
        }

        if (_ImageField2 != null && _ImageFieldTexture2 != null)
        {
            _ImageField2.renderer.material.mainTexture = _ImageFieldTexture2;
        }

        refreshData();
    }

    public override void initializeWithJSONString(string pJSONString, GameObject cam)
    {
        Debug.Log(pJSONString);
        _jsonObject = new FBKit.JSONObject(pJSONString);

        // An empty Picture value skips the download below.
        mImageURL = _jsonObject.GetField("Picture").str;

        this.refreshData();
        if (mImageURL != string.Empty)
        {
            StartCoroutine(LoadImageFromURL(mImageURL));
        }
    }

    IEnumerator LoadImageFromURL(string url)
    {
        Debug.Log("initializeWithJSONString==" + url);
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            Debug.Log("initializeWithJSONString22");
            // The 256x256 size is only a starting size, because LoadImageIntoTexture resizes the
            // texture to the downloaded image's dimensions.
            Texture2D tex = new Texture2D(256, 256, TextureFormat.RGB24, false);
            Debug.Log("Got texture");
            www.LoadImageIntoTexture(tex);
            // Clamp keeps edge pixels from wrapping around when the photo is sampled at its
            // borders.
            tex.wrapMode = TextureWrapMode.Clamp;
            tex.anisoLevel = 9;
            tex.filterMode = FilterMode.Bilinear;
            _ImageField1.renderer.material.mainTexture = tex;
        }
        else
        {
            Debug.Log("initializeWithJSONString33" + www.error);
        }
    }

    public override void refreshData()
    {
        if (_jsonObject != null)
        {
            if (_jsonObject.HasField("Name") && (_Textfield1 != null))
            {
                _Textfield1.text = _jsonObject.GetField("Name").str;
            }

            if (_jsonObject.HasField("Score") && (_Textfield2 != null))
            {
                // Score and Rank get extra text: a Score of 42 shows as Score:42, and a Rank of 3
                // shows as a space followed by 3.
                _Textfield2.text = "Score:" + _jsonObject.GetField("Score").str;
            }

            if (_jsonObject.HasField("UserId"))
            {
                _CellUserId = _jsonObject.GetField("UserId").str;
            }

            if (_jsonObject.HasField("Rank") && (_Textfield3 != null))
            {
                _Textfield3.text = " " + _jsonObject.GetField("Rank").str;
            }
        }
    }

    private void loadPhotoFromNet()
    {
    }

    void Update()
    {
    }
}
