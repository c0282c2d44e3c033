/// <summary>
/// A row of a ranking: the player, the score and the rank, counted from 1.
/// </summary>
public class UserData
{
    public string _UserId;
    public string _UserName;
    public string _UserPicture;
    public double _Score;
    public int _Rank;
}
