using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 保存玩家数据单例
/// </summary>
public class PlayerMessage{
	public int mRole_id;
	public int mRole_head_id;
	public int mRole_body_id;
	public int mRole_foot_id;
	public int mRole_horse_id;
	public int mRole_pet_id;
	public int mCur_lv;
	public int mCur_exp;
    public int AccountType = 1;//账号类型: the login's type, 0 a quick login (guest), 1 an account (a bind sets it)
    public float mItemSpeed= 0;//道具对速度的影响
    public float mForeverSpeed = 0;//永久速度
    public float mChanllengeSpeed = 0;//竞技时速度
    public float mRanceSpeed = 0;//成长值增加速度
    public float mSocreAddition = 0;//分数加成
    public float mExpAddition = 0;//经验加成
    public float mCoinAddition = 0;//金币加成
    public float mgatherSpeed = 0;//聚拢速度

    public Dictionary<int, float> mSkillAddition = new Dictionary<int, float>();//技能加速
    public Dictionary<int, float> mItemAddition = new Dictionary<int, float>();//道具加速

    private static PlayerMessage sInstance = new PlayerMessage();//单例对象

    /// <summary>
    /// 获取MessageMgr实例对象
    /// </summary>
    public static PlayerMessage Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new PlayerMessage();
            }
            return sInstance;
        }
    }

    public void SetSkillBuff(int id)
    {

    }

    public void SetItemBuff(int id)
    {

    }
}
