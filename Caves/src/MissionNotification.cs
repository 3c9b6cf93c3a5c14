/// <summary>
/// Mission entry that adds only a reward label to the base mission text.
/// </summary>
public class MissionNotification : MissionBaseInfo
{
    public UILabel Reward;
}
