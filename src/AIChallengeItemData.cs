/// <summary>
/// Plain data holder describing one challenge list entry's user.
/// </summary>
public class AIChallengeItemData
{
    public int UserId;
    public string NickName;
    public int MaxScore;
    public int HeadIconId;
    public int Rank;
    public int MaxDistance;
}
