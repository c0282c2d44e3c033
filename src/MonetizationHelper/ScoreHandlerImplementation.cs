using UnityEngine;
using FBKit;
using System;

namespace MonetizationHelper
{
/// <summary>
/// This script initializes itself on Awake()
/// </summary>
public class ScoreHandlerImplementation : MonoBehaviour
{
	/// <summary>
	/// Leaderboard's persistent data, it is filled using the data in this json string
	/// </summary>
	private string mScoreData;
	private JSONObject mJSONObject = null;
	private string mFileName = "ScoreHandlerData";

	public ScoreHandlerImplementation()
	{
	}
	
	/// <summary>
	/// Saved PlayerPrefs data always wins over the bundled template. The template is read only when
	/// the key is missing or holds an empty string.
	/// </summary>
	private void Awake()
	{
		string jsonData = string.Empty;
		if( PlayerPrefs.HasKey( "ScoreHandlerData" ) == true )
		{
			jsonData = PlayerPrefs.GetString ("ScoreHandlerData");
		}

		if(jsonData != string.Empty)
		{// a previously saved leaderboard data exists in local storage
			InitializeLeaderboards( jsonData );
		}
		else
		{// no previously saved data exists, we have to use the embedded template
			TextAsset leaderboardData = Resources.Load( mFileName, typeof(TextAsset) ) as TextAsset;
			if (leaderboardData != null)
			{
				jsonData = leaderboardData.text;
				InitializeLeaderboards( jsonData );
			}
            else
            {
                Debug.Log("Missing leaderboard initializer file");
            }
		}
	}
	
	/// <summary>
	/// Initializes game leaderboards using the data provided
	/// </summary>
	/// <param name='pLeaderboardData'>
	/// format used to specify leaderboards, on example:
	/// {"Leaderboards":{"<LeaderBoardName>":{"EntryCount":<EntryCount>,"Descending":<SortOrder>,"Data":[{"Name":"<>","Score":<InitValue>},{"Name":"<>","Score":<InitVal>}]}}}
	/// </param>
	public void InitializeLeaderboards ( string pLeaderboardData )
	{
		mScoreData = pLeaderboardData;
		mJSONObject = new JSONObject( mScoreData );
		
		// Saving right away stores even the template copy, so later Awake calls read PlayerPrefs
		// instead of the template.
		SaveData();
	}
	
	/// <summary>
	/// Leaderboards player data in json string format
	/// </summary>
	/// <value>
	/// The score data.
	/// </value>
	public string ScoreData
	{
		get
		{
			return mScoreData;
		}
	}
	
	/// <summary>
	/// Gets the score data for a specified leaderboard.
	/// </summary>
	/// <returns>
	/// The score data for.
	/// </returns>
	/// <param name='pLeaderBoard'>
	/// P leader board.
	/// </param>
	public string GetScoreDataFor( string pLeaderBoard )
	{
		JSONObject scoreData = mJSONObject.GetField("Leaderboards").GetField( pLeaderBoard );
		if( scoreData != null )
			return scoreData.print();
		return string.Empty;
	}
	
	/// <summary>
	/// Posts a score.
	/// </summary>
	/// <param name='pScore'>
	/// P score.
	/// </param>
	/// <param name='pLeaderBoardName'>
	/// P leader board name.
	/// </param>
	public void PostScore( int pScore, string pLeaderBoardName )
	{
		JSONObject board = mJSONObject.GetField("Leaderboards").GetField ( pLeaderBoardName );
		if( board != null )
		{
			JSONObject data = board.GetField("Data");

			//The count of entries to Keep
			int entriesCount = (int)(board.GetField("EntryCount").n);

			//Board data
			JSONObject newScoreData = new JSONObject( JSONObject.Type.OBJECT );
			newScoreData.AddField ("Score", pScore);
			// Rank is stored as 0 and never updated here. An entry's position in Data is its rank.
			newScoreData.AddField ("Rank", 0);

			//Generate time stamp
			string dateString = DateTime.Now.ToString("HH:mm yyyy-MM-dd");
			newScoreData.AddField("Date",dateString);

			bool isDescending = board.GetField ("Descending").b;
			// rankAt counts entries that strictly beat the new score. Because Data is kept sorted,
			// this is the insert index. A tie goes ahead of older equal scores: descending [100,
			// 80, 80, 50] plus 80 gives rankAt 1.
			int rankAt = 0;
			foreach (JSONObject entry in data.list)
			{
				int currentScore = (int)(entry.GetField("Score").n);
				if( isDescending == true )
				{
					if( pScore < currentScore )
						rankAt++;
				}
				else if( isDescending == false && pScore > currentScore )
					rankAt++;
			}
			if(data.list.Count>0)
				data.list.Insert( rankAt, newScoreData );
			else
				data.Add(newScoreData);

			// Each post adds one entry, so removing one restores EntryCount. On a full board a
			// score ranking last is dropped at once: EntryCount 3, [100, 80, 50] plus 40 inserts
			// at 3 and removes index 3.
			if( data.list.Count > entriesCount )
				data.list.RemoveAt( entriesCount );
						
			SaveData();
		}
		else
		{
			Debug.Log("This leaderBoard has yet to be registered");
		}
	}
	
	/// <summary>
	/// When mJSONObject is null, the previous mScoreData string is written back unchanged.
	/// </summary>
	private void SaveData()
	{
		if(mJSONObject!=null)
			mScoreData = mJSONObject.print();

		PlayerPrefs.SetString ("ScoreHandlerData", mScoreData);
	}
	
	/// <summary>
	/// The key is deleted first, so the check below finds nothing and the boards are always rebuilt
	/// from the bundled template.
	/// </summary>
	public void ClearAllScores()
	{
		PlayerPrefs.DeleteKey("ScoreHandlerData");
		mJSONObject = null;
		string jsonData = string.Empty;
		if( PlayerPrefs.HasKey( "ScoreHandlerData" ) == true )
		{
			jsonData = PlayerPrefs.GetString ("ScoreHandlerData");
		}
		
		if(jsonData != string.Empty)
		{// a previously saved leaderboard data exists in local storage
			InitializeLeaderboards( jsonData );
		}
		else
		{// no previously saved data exists, we have to use the embedded template
			TextAsset leaderboardData = Resources.Load( mFileName, typeof(TextAsset) ) as TextAsset;
			if (leaderboardData != null)
			{
				jsonData = leaderboardData.text;
				InitializeLeaderboards( jsonData );
			}
            else
            {
                Debug.Log("Missing leaderboard initializer file");
            }
		}
	}

    void OnDestroy()
    {
        ScoreHandler.InstanceDestroyed();
    }
}
}
