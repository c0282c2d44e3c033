using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
using UnityEngine;
using Xunit;

public class OnlineTests : EngineTest
{
    const string UserId = "100001";
    readonly ScoreBoardService mServer = new ServiceAPI("key", "secret").BuildScoreBoardService();
    readonly List<string> mResults = new List<string>();
    readonly List<eONLINE_REQ_TYPE> mTypes = new List<eONLINE_REQ_TYPE>();
    /// <summary>
    /// Each callback overwrites this, so it holds only the newest reply's rows.
    /// </summary>
    IList<UserData> mRows;

    public OnlineTests()
    {
        // A ping to this address gets a reply, so requests see a connection unless a test changes
        // the address.
        OnlineDataHandler.Instance.pingAddress = "127.0.0.1";
    }

    void Send(eONLINE_REQ_TYPE eRequestType, string str = null, string strKeyValue = null)
    {
        OnlineInterfaceHandler.Instance.SendRequest(eRequestType, str, (result, type, rows) =>
        {
            mResults.Add(result);
            mTypes.Add(type);
            mRows = rows;
        }, strKeyValue);
    }

    // Runs frames until the reply comes, and returns its result.
    string Reply(eONLINE_REQ_TYPE eExpectedType)
    {
        Assert.True(Engine.RunUntil(() => mTypes.Count > 0, 4));
        Assert.Equal(new[] { eExpectedType }, mTypes);
        // Only the types are cleared, so mResults keeps growing and its last entry is the reply
        // just checked. A type left uncleared would make the next Reply see two.
        mTypes.Clear();
        return mResults[mResults.Count - 1];
    }

    void LogIn()
    {
        Send(eONLINE_REQ_TYPE.LOGIN);
        Assert.Equal(UserId, Reply(eONLINE_REQ_TYPE.LOGIN));
    }

    [Fact]
    public void LoginSignsInOrRepliesNoInternetWithoutAPingReply()
    {
        LogIn();
        Assert.True(OnlineSocialHandler.Instance.GetIsLoggedIn());
        // After Reset the login is tried again with a ping that gets no reply; it must answer
        // NO_INTERNET_CONNECTION and leave the user signed out.
        Engine.Reset();
        OnlineDataHandler.Instance.pingAddress = "no reply";
        Send(eONLINE_REQ_TYPE.LOGIN);
        Reply(eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION);
        Assert.False(OnlineSocialHandler.Instance.GetIsLoggedIn());
    }

    [Fact]
    public void LogoutSignsOutAndEndsTheHandler()
    {
        LogIn();
        OnlineInterfaceHandler handler = OnlineInterfaceHandler.Instance;
        Send(eONLINE_REQ_TYPE.LOGOUT);
        Reply(eONLINE_REQ_TYPE.LOGOUT);
        Assert.False(OnlineSocialHandler.Instance.GetIsLoggedIn());
        // Compared with ==, so a destroyed handler counts as null, as the Object stub's operator
        // makes it.
        Assert.True(handler == null);
    }

    [Theory]
    [InlineData(eONLINE_REQ_TYPE.INVITE_FRIENDS)]
    [InlineData(eONLINE_REQ_TYPE.SHARE_ON_WALL)]
    public void AnInviteOrAWallPostCarriesTheMessage(eONLINE_REQ_TYPE eRequestType)
    {
        LogIn();
        Send(eRequestType, "Beat my score!");
        // SocialNetwork.mCreated maps the id in the reply to what was posted, here the message
        // text.
        Assert.Equal("Beat my score!", SocialNetwork.mCreated[Reply(eRequestType)]);
    }

    [Fact]
    public void AScreenShotIsPostedAsAPhoto()
    {
        LogIn();
        Send(eONLINE_REQ_TYPE.SHARE_SCREEN_SHOT_ON_WALL);
        object photo = SocialNetwork.mCreated[Reply(eONLINE_REQ_TYPE.SHARE_SCREEN_SHOT_ON_WALL)];
        // The posted photo must be exactly the bytes of blank.png in the test output folder.
        Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "blank.png")), photo);
    }

    [Fact]
    public void UserDetailsComeAsJson()
    {
        LogIn();
        Send(eONLINE_REQ_TYPE.LOAD_USER_DETAILS);
        FBKit.JSONObject user = new FBKit.JSONObject(Reply(eONLINE_REQ_TYPE.LOAD_USER_DETAILS));
        Assert.Equal(new[] { UserId, "Alex Player" }, new[] { user.GetField("id").str, user.GetField("name").str });
    }

    [Fact]
    public void LoggedOutSocialRequestsDoNothing()
    {
        int created = SocialNetwork.mCreated.Count;
        foreach (eONLINE_REQ_TYPE eRequestType in new[] { eONLINE_REQ_TYPE.LOGOUT, eONLINE_REQ_TYPE.INVITE_FRIENDS, eONLINE_REQ_TYPE.SHARE_ON_WALL,
            eONLINE_REQ_TYPE.SHARE_SCREEN_SHOT_ON_WALL, eONLINE_REQ_TYPE.LOAD_USER_DETAILS })
            Send(eRequestType, "hello");
        // The condition never holds, so this just runs for 0.2 to give any stray reply time to
        // arrive.
        Engine.RunUntil(() => false, 0.2f);
        Assert.Empty(mTypes);
        Assert.Equal(created, SocialNetwork.mCreated.Count);
    }

    double[] ServerScores(string key)
    {
        return mServer.GetScoresByUser(key, UserId).GetScoreList().Select(s => s.GetValue()).ToArray();
    }

    [Fact]
    public void UpdateSavesAFirstScoreThenKeepsOnlyAHigherOne()
    {
        LogIn();
        Send(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER, "100", "update");
        // The first update is awaited on the server's score list, not through Reply.
        Assert.True(Engine.RunUntil(() => ServerScores("update").Length > 0, 4));
        Send(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER, "150", "update");
        Reply(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER);
        Send(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER, "120", "update");
        Reply(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER);
        // 150 replaced the first 100, and 120 did not replace 150, so one score remains.
        Assert.Equal(new[] { 150.0 }, ServerScores("update"));
    }

    [Fact]
    public void UpdatesAndTopNRepliesNoInternetWhenLoggedOutOrWithoutAPingReply()
    {
        Send(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER, "100", "offline");
        // While signed out, both an update and a top-N request answer NO_INTERNET_CONNECTION.
        Reply(eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION);
        Send(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "2", "offline");
        Reply(eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION);
        LogIn();
        OnlineDataHandler.Instance.pingAddress = "no reply";
        Send(eONLINE_REQ_TYPE.UPDATE_VALUE_TO_SERVER, "100", "offline");
        Reply(eONLINE_REQ_TYPE.NO_INTERNET_CONNECTION);
        Assert.Empty(ServerScores("offline"));
    }

    [Fact]
    public void GetValueRepliesTheLastScoreOrZero()
    {
        LogIn();
        Send(eONLINE_REQ_TYPE.GET_VALUE_FOR_KEY_FROM_SERVER, UserId, "value");
        // With no score saved under the key, the reply is the string 0; after mServer saves 70, it
        // is 70.
        Assert.Equal("0", Reply(eONLINE_REQ_TYPE.GET_VALUE_FOR_KEY_FROM_SERVER));
        mServer.SaveUserScore("value", UserId, 70);
        Send(eONLINE_REQ_TYPE.GET_VALUE_FOR_KEY_FROM_SERVER, UserId, "value");
        Assert.Equal("70", Reply(eONLINE_REQ_TYPE.GET_VALUE_FOR_KEY_FROM_SERVER));
    }

    [Fact]
    public void RankingsRankThePlayersBestScoresAsEachRequestAsks()
    {
        LogIn();
        mServer.SaveUserScore("rank", "100003", 100);
        mServer.SaveUserScore("rank", UserId, 200);
        mServer.SaveUserScore("rank", "100002", 300);
        // User 100003's later 50 is below its 100, and the list below still shows 100 for it, so
        // each player's best score counts.
        mServer.SaveUserScore("rank", "100003", 50);
        mServer.SaveUserScore("rank", "100004", 999);
        Send(eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST, null, "rank");
        Reply(eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST);
        // The test expects user 100004 to be absent from every list despite its 999: three rows,
        // ranked 1 to 3 from 300 down.
        Assert.Equal(new[] { "1 Sam Rivers 300", "2 Alex Player 200", "3 Kim Lowe 100" }, mRows.Select(r => r._Rank + " " + r._UserName + " " + r._Score));
        Send(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST, "2", "rank");
        Reply(eONLINE_REQ_TYPE.GET_TOP_N_RANKING_LIST);
        Assert.Equal(new[] { "100002", UserId }, mRows.Select(r => r._UserId));
        Send(eONLINE_REQ_TYPE.GET_CURRENT_USER_RANK, null, "rank");
        Assert.Equal("2", Reply(eONLINE_REQ_TYPE.GET_CURRENT_USER_RANK));
        Send(eONLINE_REQ_TYPE.GET_TOP_RANKER, null, "rank");
        Reply(eONLINE_REQ_TYPE.GET_TOP_RANKER);
        Assert.Equal(new[] { "100002" }, mRows.Select(r => r._UserId));
        Send(eONLINE_REQ_TYPE.GET_TOP_RANKING_LIST, null, "no scores");
        Engine.RunUntil(() => false, 0.2f);
        // A key with no scores must give no reply at all within 0.2.
        Assert.Empty(mTypes);
    }
}
