using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using FBKit;

/// <summary>
/// Lazily created and kept across scenes. Signs in to the social network and answers each social
/// request through OnlineInterfaceHandler.Receiver.
/// </summary>
public class OnlineSocialHandler : MonoBehaviour
{
	private static OnlineSocialHandler mInstance = null;
	
	private bool mIsLoggedIn = false;
	
	private JSONObject mUser;
	
	// The signed-in user and the friends who play, by user id.
	private Dictionary<string, JSONObject> mPlayers = new Dictionary<string, JSONObject>();
	
	public static OnlineSocialHandler Instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject controllerObj = new GameObject("OnlineSocialHandler");
				mInstance = controllerObj.AddComponent<OnlineSocialHandler>();
				DontDestroyOnLoad(controllerObj);
			}
			return mInstance;
		}
	}
	
	/// <summary>
	/// Pings the address OnlineDataHandler names. No reply within 2 s replies NO_INTERNET_CONNECTION;
	/// else the user signs in and LOGIN replies with the user's id.
	/// </summary>
	public void CheckInternet()
	{
		StartCoroutine(CheckInternetConnectionLogin());
	}
	
	IEnumerator CheckInternetConnectionLogin()
	{
		Ping testPing = new Ping(OnlineDataHandler.Instance.pingAddress);
		float timeTaken = 0;
		while (!testPing.isDone)
		{
			timeTaken += Time.deltaTime;
			if (timeTaken > 2.0f)
			{
				OnlineDataHandler.Instance.CallNoInternetConnection();
				yield break;
			}
			yield return null;
		}
		SocialNetwork.LogIn();
		mUser = new JSONObject(SocialNetwork.GetMe());
		mPlayers.Clear();
		mPlayers[GetCurrentUserId()] = mUser;
		foreach (JSONObject friend in new JSONObject(SocialNetwork.GetFriends()).list)
		{
			if (friend.GetField("installed").b)
				mPlayers[friend.GetField("id").str] = friend;
		}
		mIsLoggedIn = true;
		OnlineInterfaceHandler.Instance.Receiver(GetCurrentUserId(), eONLINE_REQ_TYPE.LOGIN);
	}
	
	public bool GetIsLoggedIn()
	{
		return mIsLoggedIn;
	}
	
	public string GetCurrentUserId()
	{
		return mUser.GetField("id").str;
	}
	
	public IList<string> GetAppFriendsIdsWithCurrentUserId()
	{
		return new List<string>(mPlayers.Keys);
	}
	
	public void CallLogOut()
	{
		SocialNetwork.LogOut();
		mIsLoggedIn = false;
		OnlineInterfaceHandler.Instance.Receiver("", eONLINE_REQ_TYPE.LOGOUT);
	}
	
	public void InviteBtnClick(string message)
	{
		OnlineInterfaceHandler.Instance.Receiver(SocialNetwork.SendInvite(message), eONLINE_REQ_TYPE.INVITE_FRIENDS);
	}
	
	public void ShareBtnClick(string message)
	{
		OnlineInterfaceHandler.Instance.Receiver(SocialNetwork.PostToWall(message), eONLINE_REQ_TYPE.SHARE_ON_WALL);
	}
	
	public void ShareScreenShot()
	{
		StartCoroutine(PostScreenShot());
	}
	
	/// <summary>
	/// The screen is captured at the end of the frame, so the photo is read a frame later.
	/// </summary>
	IEnumerator PostScreenShot()
	{
		Application.CaptureScreenshot("ScreenShot.png");
		yield return null;
		byte[] image = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "ScreenShot.png"));
		OnlineInterfaceHandler.Instance.Receiver(SocialNetwork.PostPhoto(image), eONLINE_REQ_TYPE.SHARE_SCREEN_SHOT_ON_WALL);
	}
	
	public void GetUserInfo()
	{
		OnlineInterfaceHandler.Instance.Receiver(mUser.print(), eONLINE_REQ_TYPE.LOAD_USER_DETAILS);
	}
	
	/// <summary>
	/// Ranks the scores from 1 in the order given, with each player's name and picture, and replies
	/// as the latest request asks.
	/// </summary>
	public void SetSortedListofAppFriends(IList<ScoreData> scores)
	{
		List<UserData> rows = new List<UserData>();
		foreach (ScoreData score in scores)
		{
			JSONObject player = mPlayers[score._ScoreUserId];
			UserData row = new UserData();
			row._UserId = score._ScoreUserId;
			row._UserName = player.GetField("name").str;
			row._UserPicture = player.GetField("picture").str;
			row._Score = score._Score;
			row._Rank = rows.Count + 1;
			rows.Add(row);
		}
		OnlineInterfaceHandler handler = OnlineInterfaceHandler.Instance;
		eONLINE_REQ_TYPE eRequestType = handler.GetRequestType();
		switch(eRequestType)
		{
		case eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST:	handler.Receiver("", eRequestType, rows);	break;
		case eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST:	handler.Receiver("", eRequestType,
															rows.GetRange(0, System.Math.Min(handler.GetNoofUserListNeeded(), rows.Count)));
														break;
		// 0 when the user has no score.
		case eONLINE_REQ_TYPE.GET_CURRENT_USER_RANK:	handler.Receiver((rows.FindIndex(row => row._UserId == GetCurrentUserId()) + 1).ToString(),
															eRequestType);
														break;
		case eONLINE_REQ_TYPE.GET_TOP_RANKER:	handler.Receiver("", eRequestType, rows.GetRange(0, 1));	break;
		}
	}
}
