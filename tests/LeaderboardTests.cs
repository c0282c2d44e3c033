/*
 * Checks the JSON helpers and ScoreHandler's saved score boards. A board is read back through
 * GetScoreDataFor as JSON whose Data list holds the entries. The tests post scores, restart the
 * engine to see what PlayerPrefs kept under ScoreHandlerData, and compare orders with the Classic
 * template, which holds five entries in descending order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FBKit;
using MonetizationHelper;
using UnityEngine;
using Xunit;

public class LeaderboardTests : EngineTest
{
    const string ClassicTemplate = "{\"EntryCount\":5,\"Descending\":true,\"Data\":[{\"Name\":\"Ace\",\"Score\":300},{\"Name\":\"Bo\",\"Score\":200},{\"Name\":\"Cy\",\"Score\":100}]}";

    static List<JSONObject> Entries(string board)
    {
        return new JSONObject(ScoreHandler.Instance.GetScoreDataFor(board)).GetField("Data").list;
    }

    static int[] Scores(string board)
    {
        return Entries(board).Select(entry => (int)entry.GetField("Score").n).ToArray();
    }

    [Fact]
    public void EncodeGivesJsonThatDecodeReadsBack()
    {
        ArrayList value = new ArrayList { "say \"hi\"\n", 1.5, 7, true, new Dictionary<string, object> { { "inner", new ArrayList { false } } } };
        string json = JSONObjectExt.encode(value);
        JSONObject decoded = JSONObjectExt.decode(json);
        Assert.Equal(json, decoded.print());
        Assert.Equal("say \"hi\"\n", decoded.list[0].str);
        // The first comma ends the escaped string, so the rest shows how the other values are
        // written: 1.5 stays 1.5 and 7 gets no decimal point.
        Assert.Equal("1.5,7,true,{\"inner\":[false]}]", json.Substring(json.IndexOf(',') + 1));
        Assert.Equal(JSONObject.Type.NULL, JSONObjectExt.decode("{\"a\":null}").GetField("a").type);
        Assert.Null(decoded.GetField("missing"));
        // A plain object is none of the types above and must make encode throw
        // NullReferenceException.
        Assert.Throws<NullReferenceException>(() => JSONObjectExt.encode(new object()));
    }

    [Fact]
    public void TheFirstStartSavesTheTemplateAndALaterStartReadsTheSavedData()
    {
        Assert.Equal(ClassicTemplate, ScoreHandler.Instance.GetScoreDataFor("Classic"));
        Assert.Equal(ScoreHandler.Instance.ScoreData, PlayerPrefs.GetString("ScoreHandlerData"));
        ScoreHandler.Instance.PostScore(150, "Classic");
        // Reset does not clear PlayerPrefs, so the 150 posted before it must come back from saved
        // data, placed between 200 and 100.
        Engine.Reset();
        Assert.Equal(new[] { 300, 200, 150, 100 }, Scores("Classic"));
    }

    [Fact]
    public void PostScoreInsertsByTheBoardsOrderAheadOfTiesAndDropsPastEntryCount()
    {
        ScoreHandler.Instance.PostScore(200, "Classic");
        // The new 200 lands at index 1, ahead of the equal 200 already there. It carries no Name,
        // a Rank of 0 and a Date of the form hh:mm yyyy-MM-dd.
        JSONObject posted = Entries("Classic")[1];
        Assert.False(posted.HasField("Name"));
        Assert.Equal(0, posted.GetField("Rank").n);
        Assert.Matches(@"^\d\d:\d\d \d{4}-\d\d-\d\d$", posted.GetField("Date").str);
        ScoreHandler.Instance.PostScore(50, "Classic");
        ScoreHandler.Instance.PostScore(40, "Classic");
        // Trace: after 200 the board is 300, 200, 200, 100. Then 50 fills the fifth place, and 40
        // would be a sixth entry past EntryCount, so it is dropped.
        Assert.Equal(new[] { 300, 200, 200, 100, 50 }, Scores("Classic"));
        ScoreHandler.Instance.PostScore(250, "Classic");
        Assert.Equal(new[] { 300, 250, 200, 200, 100 }, Scores("Classic"));
        foreach (int score in new[] { 30, 10, 20, 5 })
            ScoreHandler.Instance.PostScore(score, "TimeTrial");
        // The test expects TimeTrial to keep three times in ascending order: 30, 10 and 20 fill
        // it, then 5 goes first and pushes 30 off the end.
        Assert.Equal(new[] { 5, 10, 20 }, Scores("TimeTrial"));
    }

    [Fact]
    public void AnUnknownBoardChangesNothingAndHasNoData()
    {
        string before = ScoreHandler.Instance.ScoreData;
        ScoreHandler.Instance.PostScore(10, "Unknown");
        Assert.Equal(before, PlayerPrefs.GetString("ScoreHandlerData"));
        Assert.Equal("", ScoreHandler.Instance.GetScoreDataFor("Unknown"));
    }

    [Fact]
    public void ClearAllScoresRestoresTheTemplate()
    {
        ScoreHandler.Instance.PostScore(999, "Classic");
        ScoreHandler.Instance.ClearAllScores();
        Assert.Equal(ClassicTemplate, ScoreHandler.Instance.GetScoreDataFor("Classic"));
        Assert.Equal(ScoreHandler.Instance.ScoreData, PlayerPrefs.GetString("ScoreHandlerData"));
    }
}
