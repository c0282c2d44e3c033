/// <summary>
/// Manager of the ball selection sub-screen.
/// </summary>
public class BallSelectionSubScreenManager : GUIItemsManager
{
}
