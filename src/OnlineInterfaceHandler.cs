/*
 * Routes online requests from game code to the social and score-board handlers, and delivers their
 * results back to one caller-supplied callback. SendRequest records the callback and request type,
 * then dispatches by type, mostly only when OnlineSocialHandler reports a logged-in user. Handlers
 * later call Receiver, which invokes the stored callback. Because only one callback slot is kept,
 * starting a new request replaces the callback of any request still in flight. Result handlers can
 * read the last request type and the requested list size through the two getters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum eONLINE_REQ_TYPE
{
	LOGIN ,
	LOGOUT,
	INVITE_FRIENDS,
	UPDATE_VALUE_TO_SERVER,
	GET_VALUE_FOR_KEY_FROM_SERVER,
    GET_TOP_RANKING_LIST,
	GET_TOP_N_RANKING_LIST,
	GET_CURRENT_USER_RANK,
	LOAD_USER_DETAILS,
	SHARE_ON_WALL,
	SHARE_SCREEN_SHOT_ON_WALL,
	GET_TOP_RANKER,
	NO_INTERNET_CONNECTION
};
public class OnlineInterfaceHandler : MonoBehaviour
{
    private static OnlineInterfaceHandler mInstance = null;

    public delegate void ReceivedCallBack(string result, eONLINE_REQ_TYPE eRequestType ,IList<UserData> data = null);

    /// <summary>
    /// Overwritten by every SendRequest, including with null when no callback is passed.
    /// </summary>
    public ReceivedCallBack OnCallBack;
	
	private eONLINE_REQ_TYPE meRequestType;
	
	private int Max_No_of_User_List;
	

    public static OnlineInterfaceHandler Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject controllerObj = new GameObject();
                controllerObj.name = "OnlineInterfaceHandler";
                mInstance = controllerObj.AddComponent<OnlineInterfaceHandler>();
                DontDestroyOnLoad(controllerObj);
            }
            return mInstance;
        }
    }
	
	/// <summary>
	/// Clearing the static field lets the next Instance access build a fresh handler after this one
	/// is destroyed.
	/// </summary>
	void OnDestroy()
	{
		mInstance = null;
		OnCallBack = null;
	}

	public void SendRequest(eONLINE_REQ_TYPE eRequestType, string str = null, 
	                        ReceivedCallBack callback= null, string strKeyValue = null)
    {
        OnCallBack = callback;
		meRequestType = eRequestType;
		// Reset on each request; only GET_TOP_N_RANKING_LIST sets a nonzero size.
		Max_No_of_User_List = 0;
		
		switch(eRequestType)
		{
		case eONLINE_REQ_TYPE.LOGIN:	OnlineSocialHandler.Instance.CheckInternet();	break;
		case eONLINE_REQ_TYPE.LOGOUT:	if(OnlineSocialHandler.Instance.GetIsLoggedIn())
												OnlineSocialHandler.Instance.CallLogOut();
										break;
		case eONLINE_REQ_TYPE.INVITE_FRIENDS:	if(OnlineSocialHandler.Instance.GetIsLoggedIn())
													OnlineSocialHandler.Instance.InviteBtnClick(str);
												break;
		case eONLINE_REQ_TYPE.SHARE_ON_WALL:	if(OnlineSocialHandler.Instance.GetIsLoggedIn())
													OnlineSocialHandler.Instance.ShareBtnClick(str);
													break;
		case eONLINE_REQ_TYPE.SHARE_SCREEN_SHOT_ON_WALL:	if(OnlineSocialHandler.Instance.GetIsLoggedIn())
															OnlineSocialHandler.Instance.ShareScreenShot();
												break;
		// str must be whole-number text: "250" is parsed to 250 and sent as the score, while
		// "12.5" throws. Without a login, NO_INTERNET_CONNECTION is reported instead.
		case eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER:	if(OnlineSocialHandler.Instance.GetIsLoggedIn())
															OnlineDataHandler.Instance.UpdateValueToServer(int.Parse(str), strKeyValue, 
																			OnlineSocialHandler.Instance.GetCurrentUserId());
														else
															Receiver("====Check ur Internet Connection====",eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION);
														break;
		// Runs synchronously with str as the user id and reports the score as text, such as "0"
		// when none exists. Without a login, no reply is sent.
		case eONLINE_REQ_TYPE.GET_VALUE_FOR_KEY_FROM_SERVER:	if(OnlineSocialHandler.Instance.GetIsLoggedIn())
																Receiver(OnlineDataHandler.Instance.GetValueFromServer(str,strKeyValue).ToString(),eRequestType);break;
		// This case, GET_CURRENT_USER_RANK and GET_TOP_RANKER all issue the same group query; only
		// the stored request type tells them apart.
		case eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST:	if(OnlineSocialHandler.Instance.GetIsLoggedIn())
													OnlineDataHandler.Instance.GetScoresFromList(OnlineSocialHandler.Instance.
													                                             GetAppFriendsIdsWithCurrentUserId(),strKeyValue);break;
		case eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST:	if(OnlineSocialHandler.Instance.GetIsLoggedIn())
														{
															Max_No_of_User_List=int.Parse(str);
															Debug.Log("Max_No_of_User_List"+Max_No_of_User_List);
															OnlineDataHandler.Instance.GetScoresFromList(OnlineSocialHandler.Instance.
															                                             GetAppFriendsIdsWithCurrentUserId(),strKeyValue);
														}
														else
															Receiver("====Check ur Internet Connection====",eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION);
														break;
		case eONLINE_REQ_TYPE.GET_CURRENT_USER_RANK:	if(OnlineSocialHandler.Instance.GetIsLoggedIn())
														OnlineDataHandler.Instance.GetScoresFromList(OnlineSocialHandler.Instance.
														                                             GetAppFriendsIdsWithCurrentUserId(),strKeyValue);
														break;
		case eONLINE_REQ_TYPE.LOAD_USER_DETAILS:	if(OnlineSocialHandler.Instance.GetIsLoggedIn())	
													OnlineSocialHandler.Instance.GetUserInfo();break;
		
		case eONLINE_REQ_TYPE.GET_TOP_RANKER:	if(OnlineSocialHandler.Instance.GetIsLoggedIn())
													OnlineDataHandler.Instance.GetScoresFromList(OnlineSocialHandler.Instance.
													                                             GetAppFriendsIdsWithCurrentUserId(),strKeyValue);break;
		}
    }

    /// <summary>
    /// After notifying the callback, a LOGOUT result destroys this handler, whose OnDestroy then
    /// clears the singleton and the callback.
    /// </summary>
    public void Receiver(string receivedData, eONLINE_REQ_TYPE eRequestType , IList<UserData> data = null)
    {
        if (OnCallBack != null)
        {
            OnCallBack(receivedData, eRequestType , data);
        }
        if(gameObject != null && eRequestType == eONLINE_REQ_TYPE.LOGOUT)
		{
			Destroy(gameObject);
		}
    }
	public eONLINE_REQ_TYPE GetRequestType()
	{
		return meRequestType;
	}
	/// <summary>
	/// Zero unless the last request was GET_TOP_N_RANKING_LIST with a logged-in user.
	/// </summary>
	public int GetNoofUserListNeeded()
	{
		return Max_No_of_User_List;
	}
}
