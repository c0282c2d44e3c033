/*
 * Shows one friend row built from a JSON string, with Name and Message text, and reacts to clicks
 * on its Accept and Invite buttons. initializeWithJSONString stores the table camera, parses the
 * JSON, fills the text through refreshData and starts downloading the Picture URL into
 * _ImageField1. refreshData also keeps the UserId and Picture URL in _CellUserId and
 * _CellUserImgUrl. Each frame, LateUpdate raycasts from the mouse through that camera. On a click
 * inside the camera view, it matches the hit button's parent cell to this one by user id.
 */
using System.Collections;
using UnityEngine;

public class CFBFriendListCell : CCell
{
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

        if (_ImageField2 != null && _ImageFieldTexture2 != null)
        {
            _ImageField2.renderer.material.mainTexture = _ImageFieldTexture2;
        }

        if (_Textfield3 != null)
        {
            _Textfield3.renderer.material.color = _TextField3Color;
        }

        if (_Textfield4 != null)
        {
            _Textfield4.renderer.material.color = _TextField4Color;
        }

        refreshData();
    }

    public override void initializeWithJSONString(string pJSONString, GameObject cam)
    {
        // LateUpdate casts its rays through this camera every frame.
        _TableViewCam = cam;

        Debug.Log(pJSONString);
        _jsonObject = new FBKit.JSONObject(pJSONString);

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
            // LoadImageIntoTexture resizes this texture to the downloaded image, so 256x256 is
            // only a starting size.
            Texture2D tex = new Texture2D(256, 256, TextureFormat.RGB24, false);
            Debug.Log("Got texture");
            www.LoadImageIntoTexture(tex);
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

            if (_jsonObject.HasField("Message") && (_Textfield2 != null))
            {
                _Textfield2.text = _jsonObject.GetField("Message").str;
            }

            if (_jsonObject.HasField("UserId"))
            {
                _CellUserId = _jsonObject.GetField("UserId").str;
            }

            // Keeps the picture URL on the cell alongside _CellUserId.
            if (_jsonObject.HasField("Picture"))
            {
                _CellUserImgUrl = _jsonObject.GetField("Picture").str;
            }
        }
    }

    private void loadPhotoFromNet()
    {
    }

    void LateUpdate()
    {
        // turn the touch coordinates into world coordinates on the camera's near clip plane
        RaycastHit hit;
        Ray ray = this._TableViewCam.camera.ScreenPointToRay(Input.mousePosition);

        // Hits farther than 1000 units along the ray are ignored.
        if (Physics.Raycast(ray, out hit, 1000))
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The touch point is needed in world units so it can be compared against the
                // camera's orthographic view.
                Vector3 touchPoint = this._TableViewCam.camera.ScreenToWorldPoint(Input.mousePosition);
                // are we in bounds of the xy camera view rectangle?
                if (touchPoint.x > this._TableViewCam.camera.transform.position.x - this._TableViewCam.camera.orthographicSize * this._TableViewCam.camera.aspect)
                {
                    // orthographicSize times aspect is the view's half-width. With the camera at x
                    // 0 and y 0, size 5 and aspect 1.6, x must lie strictly between -8 and 8 and y
                    // between -5 and 5, so clicks outside the table's view are dropped.
                    if (touchPoint.x < this._TableViewCam.camera.transform.position.x + this._TableViewCam.camera.orthographicSize * this._TableViewCam.camera.aspect)
                    {
                        if (touchPoint.y > this._TableViewCam.camera.transform.position.y - this._TableViewCam.camera.orthographicSize)
                        {
                            if (touchPoint.y < this._TableViewCam.camera.transform.position.y + this._TableViewCam.camera.orthographicSize)
                            {
                                // Every cell runs this check each frame and sees the same hit
                                // collider. Comparing the hit cell's user id with this cell's id
                                // means only the clicked row, and any row sharing its id, prints
                                // the id.
                                if (hit.collider.name == "AcceptBtn")
                                {
                                    GameObject cell = hit.collider.transform.parent.gameObject;
                                    if (cell.GetComponent<CFBFriendListCell>()._CellUserId == this._CellUserId)
                                    {
                                        print(cell.GetComponent<CFBFriendListCell>()._CellUserId);
                                    }
                                }
                                else if (hit.collider.name == "InviteBtn")
                                {
                                    // Invite clicks are matched the same way as Accept clicks, by
                                    // the parent cell's user id.
                                    GameObject cell = hit.collider.transform.parent.gameObject;
                                    if (cell.GetComponent<CFBFriendListCell>()._CellUserId == this._CellUserId)
                                    {
                                        print(cell.GetComponent<CFBFriendListCell>()._CellUserId);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
