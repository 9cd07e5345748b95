using UnityEngine;

/// <summary>
/// 每一行的排行榜的挑战者的具体信息
/// </summary>
public class ChallengeItem : MonoBehaviour {

    /// <summary>
    /// 头像id
    /// </summary>
    private int m_AvatarId;
    public UISprite m_Avatar;
    /// <summary>
    /// 玩家名字
    /// </summary>
    public UILabel m_NameLable;
    /// <summary>
    /// 当前用户最大分数
    /// </summary>
    public UILabel m_MaxScoreLable;
    /// <summary>
    /// 当前玩家最大距离
    /// </summary>
    private float m_MaxDistance;
    /// <summary>
    /// 最大分数
    /// </summary>
    public int m_maxScore;
    /// <summary>
    /// 玩家id
    /// </summary>
    public int m_user_id;


    /// <summary>
    /// 显示在对应列的玩家的头像和名字和分数
    /// </summary>
    /// <param name="avatarId"></param>
    /// <param name="name"></param>
    /// <param name="maxScore"></param>
    public void ShowInfo(int user_id, int avatarId, string name, int maxScore, float maxDistance)
    {
        m_user_id = user_id;
        m_AvatarId = avatarId;
        m_NameLable.text = name;
        m_MaxScoreLable.text = maxScore.ToString();
        m_MaxDistance = maxDistance;
        m_maxScore = maxScore;
    }

    public int GetAvatarId()
    {
        return m_AvatarId;
    }

    public float GetMaxDistance()
    {
        return m_MaxDistance;
    }

    public int GetMaxScore()
    {
        return m_maxScore;
    }

}
