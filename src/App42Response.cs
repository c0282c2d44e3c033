/*
 * Receives the asynchronous answer to a group top-rankers request. It copies each returned score's
 * user name and value into a ScoreData list, in the service's order, and hands that list to
 * OnlineSocialHandler; failures are only logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;

[Serializable]
public class App42Response : App42CallBack
{
    public App42Response() { }

	
    public void OnSuccess(object obj)
    {
      
		UnityEngine.Debug.Log("====App42Response===Success===");
        Game game = obj as Game;
        IList<ScoreData> dataList=new List<ScoreData>();
        UnityEngine.Debug.Log("==data.scoreList.Count=="+game.scoreList.Count);
		for (int i = 0; i < game.scoreList.Count; i++)
		{
            ScoreData data = new ScoreData();
            data._ScoreUserId = game.GetScoreList()[i].GetUserName();
            data._Score = game.GetScoreList()[i].GetValue();
            dataList.Add(data);
            UnityEngine.Debug.Log("==data._ScoreUserId==" + data._ScoreUserId);
		}
        OnlineSocialHandler.Instance.SetSortedListofAppFriends(dataList);
    }

		
    /// <summary>
    /// No result is forwarded on failure, so the original requester gets no reply.
    /// </summary>
    public void OnException(Exception e)
    {
		UnityEngine.Debug.Log("EXCEPTION : " + e);
		
    }
}
