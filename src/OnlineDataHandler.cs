/*
 * Holds one App42 ServiceAPI in a lazily created singleton that persists across scenes, and uses
 * its score-board service to submit, read and rank user scores. A score submission first runs a
 * ping coroutine to test connectivity. It then edits or creates the user's stored score with
 * blocking calls and reports back through OnlineInterfaceHandler.Receiver. Group ranking is
 * asynchronous: its result goes to the shared App42Response, which passes it on to
 * OnlineSocialHandler. Every service method relies on sp, which is set only by InitializeApp42,
 * and the Instance getter calls that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net;

public class OnlineDataHandler : MonoBehaviour {
	
	private static OnlineDataHandler mInstance = null;
	ServiceAPI sp;
	ScoreBoardService scoreBoardService;
	public string password = "password";
	// The address pinged to check the connection.
	public string pingAddress = "74.125.224.72";
	private App42Response callBack = new App42Response();
	
	
	
	public static OnlineDataHandler Instance 
	{		
		get 
		{ 
			if (mInstance == null) 
			{				
				GameObject controllerObj = new GameObject();				
				controllerObj.name = "OnlineDataHandler";
				mInstance = controllerObj.AddComponent<OnlineDataHandler>();
				DontDestroyOnLoad (controllerObj);
				mInstance.InitializeApp42("YOUR_APP42_API_KEY", "YOUR_APP42_SECRET_KEY");
			}
			
			return mInstance;			
		}		
	}

	/// <summary>
	/// Accepts a server certificate only when the TLS check reported no policy errors.
	/// </summary>
	public static bool Validator(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) {
		return sslPolicyErrors == SslPolicyErrors.None;
	}
	
	
	public void InitializeApp42(string strApp42AppId, string strApp42AppSecretKey)
	{
		// ServicePointManager's callback is process-wide, so it applies to every HTTPS connection
		// in the app, not just App42 calls.
		ServicePointManager.ServerCertificateValidationCallback=new RemoteCertificateValidationCallback(Validator);
		sp = new ServiceAPI(strApp42AppId, strApp42AppSecretKey);
	}
	//Called To Send Score
	public void UpdateValueToServer(double score, string strKey , string strCurrentUserId)
	{
		StartCoroutine(CheckInternetConnectionUpdateValue(score, strKey, strCurrentUserId));
	}
	/// <summary>
	/// Polls the ping once per frame and adds up frame times. A ping finishing after 0.5 s leads to
	/// SetValueToServer, while one still pending past 2 s reports no connection. Either branch
	/// breaks, so the outer loop completes only one pass.
	/// </summary>
	IEnumerator CheckInternetConnectionUpdateValue(double score, string strKey , string strCurrentUserId)
	{
		float timeTaken = 0;
		float maxTime=2.0f; // 2 secound is maxTime
		bool thereIsConnection=true;
		while(thereIsConnection)
		{
			Ping testPing = new Ping(pingAddress);
			timeTaken = 0;
			while (!testPing.isDone)
			{
				timeTaken += Time.deltaTime;
				
				if (timeTaken > maxTime)
				{
					thereIsConnection = false;
					Debug.Log("--No InterNet--"+timeTaken);
					break;
				}
				yield return null;
			}
			
			if(timeTaken<=maxTime)
			{
				thereIsConnection=true;
				Debug.Log("--InterNet--");
				SetValueToServer(score, strKey, strCurrentUserId);
				break;
			}
			else if(!thereIsConnection)
			{
				CallNoInternetConnection();
				break;
			}
			yield return null;
		}
	}
	public void CallNoInternetConnection()
	{
		Debug.Log("====Check ur Internet Connection====");	
		OnlineInterfaceHandler.Instance.Receiver("====Check ur Internet Connection====",eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION);
	}
	/// <summary>
	/// Only raises a stored score: with 120 on the server, a new 150 replaces it and a new 100
	/// leaves it, and both cases report UPDATE_VALUE_TO_SERVER.
	/// </summary>
	public void SetValueToServer(double score, string strKey , string strCurrentUserId)
	{
		
		try 
		{
			if(sp==null)
				Debug.Log("---Sp is null---");
			
			scoreBoardService = sp.BuildScoreBoardService();
			Game game = scoreBoardService.GetScoresByUser(strKey, strCurrentUserId);
			
			if(game.GetScoreList().Count>0)
			{
				string scoreId= game.GetScoreList()[0].GetScoreId();
				Debug.Log("ScoreId="+scoreId+"Value="+game.GetScoreList()[0].GetValue());
				if(score>game.GetScoreList()[0].GetValue())
				{
					scoreBoardService.EditScoreValueById (scoreId,score);	
					OnlineInterfaceHandler.Instance.Receiver("",eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER);
				}
				else
				{
					OnlineInterfaceHandler.Instance.Receiver("",eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER);
				}
			}
			else
			{
				// A user with no score yet, or any thrown exception, falls through to SaveValue,
				// which creates the score but sends nothing to Receiver.
				SaveValue(score, strKey, strCurrentUserId);
			}
		} 
		catch (System.Exception ex) 
		{
			SaveValue(score, strKey, strCurrentUserId);
			Debug.Log("GetScore"+ex.ToString());
		}
	}
	
	public void SaveValue(double score, string strKey , string strCurrentUserId)
	{
		try 
		{
			Debug.Log("=-SaveValue-=");
			scoreBoardService = sp.BuildScoreBoardService();
			Debug.Log(strKey+"=="+strCurrentUserId+"=="+score);
			scoreBoardService.SaveUserScore(strKey, strCurrentUserId, score);
		} 
		catch (System.Exception ex) 
		{
			Debug.Log("SaveScore"+ex.ToString());
		}
	}
	
	/// <summary>
	/// Blocks on the service and returns 0 when the user has no score or the call throws. The value
	/// is truncated, so 42.9 becomes 42.
	/// </summary>
	public int GetValueFromServer(string id , string key)
	{
		int score=0;
		try 
		{
			Debug.Log("=-GetValue-=");
			scoreBoardService = sp.BuildScoreBoardService();
			Game game = scoreBoardService.GetLastScoreByUser(key, id);
			
			if(game.GetScoreList() != null )
			{
				IList<Game.Score> scoreList=game.GetScoreList();
				if(scoreList.Count>0)
					score=(int)scoreList[0].GetValue();
			}
		} 
		catch (System.Exception ex) 
		{
			Debug.Log("SaveScore"+ex.ToString());
		}
		return score;
	}
	
	public void GetScoresFromList(IList<string> userList , string strKey)
	{
		// An empty user list sends no request, so no result ever arrives for that call.
		if(userList.Count>0)
		{
			try 
			{
					scoreBoardService = sp.BuildScoreBoardService();
					App42Log.SetDebug(true);
					scoreBoardService.GetTopNRankersByGroup(strKey, userList, callBack);
			} 
			catch (System.Exception ex) 
			{
				Debug.Log("---ExceptionGetScores---"+ex.ToString());
			}
		}
	}

}
