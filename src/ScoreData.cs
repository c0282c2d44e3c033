/// <summary>
/// A user's score as the scores server returns it.
/// </summary>
public class ScoreData
{
    public string _ScoreUserId;
    public double _Score;
}
