// Stand-in for the social network, whose sign-in service can't be had here: it signs in the one
// account kept in account.json beside the build and answers the requests the game makes of it.
// Pictures point at the blank placeholder image beside the build.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;

public static class SocialNetwork
{
    static JsonObject sAccount;

    // What each created request or post holds: a message, or the image of a photo post.
    public static readonly Dictionary<string, object> mCreated = new Dictionary<string, object>();

    public static bool IsLoggedIn { get { return sAccount != null; } }

    public static void LogIn()
    {
        JsonObject account = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "account.json"))).AsObject();
        account["picture"] = new Uri(Path.Combine(AppContext.BaseDirectory, (string)account["picture"])).AbsoluteUri;
        foreach (JsonNode friend in account["friends"].AsArray())
            friend["picture"] = new Uri(Path.Combine(AppContext.BaseDirectory, (string)friend["picture"])).AbsoluteUri;
        sAccount = account;
    }

    public static void LogOut() { sAccount = null; }

    static JsonObject Account()
    {
        if (sAccount == null)
            throw new InvalidOperationException("not signed in");
        return sAccount;
    }

    // The user's id, name and picture.
    public static string GetMe()
    {
        JsonObject me = (JsonObject)Account().DeepClone();
        me.Remove("friends");
        return me.ToJsonString();
    }

    // The friends with their ids, names, pictures and whether they play this game.
    public static string GetFriends() { return Account()["friends"].ToJsonString(); }

    static string Create(string kind, object content)
    {
        string id = Account()["id"] + "_" + kind + "_" + (mCreated.Count + 1);
        mCreated[id] = content;
        return id;
    }

    public static string SendInvite(string message) { return Create("request", message); }
    public static string PostToWall(string message) { return Create("post", message); }
    public static string PostPhoto(byte[] image) { return Create("photo", image); }
}
