/*
 * Copies one passive-skill row from JsonReadClass.Instance.mBuffMap into the matching field of
 * PlayerMessage.Instance, choosing the field by the row's Effect1 code. Doplaymessage returns true
 * when the ID exists and the code is handled, and logs and returns false otherwise.
 */
using UnityEngine;
using ALLGameTables;

class PassiveBuffProcessor
{
    public PassiveBuffProcessor()
    {
    }
    /// <summary>
    /// The static initializer already creates the instance, so the null branch in the getter does
    /// not run in the shown code.
    /// </summary>
    static PassiveBuffProcessor sInstance = new PassiveBuffProcessor();
    public static PassiveBuffProcessor Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new PassiveBuffProcessor();
            }
            return sInstance;
        }
    }


    /// <summary>
    /// 将PassiveBuffTable表中的特技放入playerMessage中，以便计算。
    /// </summary>
    /// <param name="PassiveSkillID">被动技能ID</param>
    /// <returns>A value indicating success/failure: True/False</returns>
    public bool Doplaymessage(int PassiveSkillID)
    {
        if (JsonReadClass.Instance.mBuffMap.ContainsKey(PassiveSkillID))
        {
            PassiveBuffTable passivebufftable = JsonReadClass.Instance.mBuffMap[PassiveSkillID];
            // Most codes overwrite a single PlayerMessage field with Value1, so the last skill
            // processed for a code wins; codes 11 and 12 each write two fields with the same
            // value.
            switch (passivebufftable.Effect1)
            {
                //吃加分
                case 1: PlayerMessage.Instance.mSocreAddition = passivebufftable.Value1;
                    break;
                //吃金币
                case 2: PlayerMessage.Instance.mCoinAddition = passivebufftable.Value1;
                    break;
                //开始跑冲刺
                case 3:
                case 4:
                    // Codes 3 and 4 share one dictionary keyed by AffectPet; the first value
                    // stored for a pet is kept and later ones are ignored, unlike the overwriting
                    // cases.
                    if (!PlayerMessage.Instance.mSkillAddition.ContainsKey(passivebufftable.AffectPet))
                    {
                        PlayerMessage.Instance.mSkillAddition.Add(passivebufftable.AffectPet, passivebufftable.Value1);
                    }
                    break;
                //常速
                case 5: PlayerMessage.Instance.mForeverSpeed = passivebufftable.Value1;
                    break;
                //挑战
                case 6: PlayerMessage.Instance.mChanllengeSpeed = passivebufftable.Value1;
                    break;
                //道具模式、 //巧克力时间长度
                case 7: PlayerMessage.Instance.mItemSpeed = passivebufftable.Value1;
                    break;
                //彩虹
                case 8: PlayerMessage.Instance.mRanceSpeed = passivebufftable.Value1;
                    break;
                //巧克力时间速度
                case 9: PlayerMessage.Instance.mgatherSpeed = passivebufftable.Value1;
                    break;
                //以防万一放一个经验加成
                case 10: PlayerMessage.Instance.mExpAddition = passivebufftable.Value1;
                    break;
                //常速、挑战
                case 11: 
                    PlayerMessage.Instance.mForeverSpeed = passivebufftable.Value1;
                    PlayerMessage.Instance.mChanllengeSpeed = passivebufftable.Value1;
                    break;
                //道具模式，彩虹
                case 12: PlayerMessage.Instance.mItemSpeed = passivebufftable.Value1;
                    PlayerMessage.Instance.mRanceSpeed = passivebufftable.Value1;
                    break;
                //在道具模式下对不同道具影响不同
                case 21: //彩虹
                case 22: //巧克力
                case 23: //吸铁石
                case 24:
                    // Codes 21 to 24 follow the same first-value-wins rule, keyed by AffectItem.
                    if (!PlayerMessage.Instance.mItemAddition.ContainsKey(passivebufftable.AffectItem))
                    {
                        PlayerMessage.Instance.mItemAddition.Add(passivebufftable.AffectItem, passivebufftable.Value1);
                    }
                    break;
                default:
                    // An unhandled code returns false without changing PlayerMessage.
                    Debug.Log("没有该效果类型！看PassiveSkill表");
                    return false;
            }
            return true;
        }
        // Reached when the passive skill ID has no row in mBuffMap.
        Debug.Log("没有该技能ID！看PassiveSkill表");
        return false;
    }
}
