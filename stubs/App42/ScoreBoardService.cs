// Stand-in for the scores server's SDK, which no registry serves and whose server can't be had here:
// the scores of each game name are kept in this process's memory. Only the members the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp.game;

namespace com.shephertz.app42.paas.sdk.csharp
{
    public interface App42CallBack
    {
        void OnSuccess(object response);
        void OnException(Exception e);
    }

    public class ServiceAPI
    {
        /// <summary>
        /// This stub ignores both keys, unlike App42, whose service sends them with its requests to
        /// identify the app.
        /// </summary>
        public ServiceAPI(string apiKey, string secretKey) { }
        public ScoreBoardService BuildScoreBoardService() { return new ScoreBoardService(); }
    }

    public static class App42Log
    {
        public static bool mDebug;
        /// <summary>
        /// This stub only stores the flag and logs nothing more when it is set, unlike App42, whose
        /// debug mode logs its requests and responses.
        /// </summary>
        public static void SetDebug(bool debug) { mDebug = debug; }
    }
}

namespace com.shephertz.app42.paas.sdk.csharp.game
{
    public class Game
    {
        public IList<Score> scoreList;
        public IList<Score> GetScoreList() { return scoreList; }

        public class Score
        {
            internal string mGameName, mUserName, mScoreId;
            internal double mValue;
            public string GetUserName() { return mUserName; }
            public double GetValue() { return mValue; }
            public string GetScoreId() { return mScoreId; }
        }
    }

    public class ScoreBoardService
    {
        static List<Game.Score> sScores = new List<Game.Score>();

        static Game Of(IEnumerable<Game.Score> scores) { return new Game { scoreList = scores.ToList() }; }

        static IEnumerable<Game.Score> Scores(string gameName, IEnumerable<string> userNames)
        {
            return sScores.Where(s => s.mGameName == gameName && userNames.Contains(s.mUserName));
        }

        public Game SaveUserScore(string gameName, string userName, double value)
        {
            Game.Score score = new Game.Score { mGameName = gameName, mUserName = userName, mValue = value, mScoreId = (sScores.Count + 1).ToString() };
            sScores.Add(score);
            return Of(new[] { score });
        }

        public Game GetScoresByUser(string gameName, string userName) { return Of(Scores(gameName, new[] { userName })); }
        public Game GetLastScoreByUser(string gameName, string userName) { return Of(Scores(gameName, new[] { userName }).Reverse().Take(1)); }

        public Game EditScoreValueById(string scoreId, double value)
        {
            Game.Score score = sScores.First(s => s.mScoreId == scoreId);
            score.mValue = value;
            return Of(new[] { score });
        }

        // Each member's best score, highest first.
        public void GetTopNRankersByGroup(string gameName, IList<string> userList, App42CallBack callBack)
        {
            List<Game.Score> best = Scores(gameName, userList).GroupBy(s => s.mUserName).Select(g => g.OrderByDescending(s => s.mValue).First()).OrderByDescending(s => s.mValue).ToList();
            if (best.Count == 0)
                callBack.OnException(new Exception("No scores found for the group in " + gameName));
            else
                callBack.OnSuccess(Of(best));
        }
    }
}
