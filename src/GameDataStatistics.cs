/*
 * Counts the game events its callers report (plain in-memory counts, nothing is sent).
 * Each method adds one to the count under its own key; ShopBuyCountData and BossObstacleIdData
 * count per shop item and per obstacle id.
 */
using System.Collections.Generic;

public class GameDataStatistics
{
    /// <summary>
    /// Built when the class is first used, so Intance rebuilds it only if this field is null.
    /// </summary>
    private static GameDataStatistics sInstance = new GameDataStatistics();

    public static GameDataStatistics Intance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new GameDataStatistics();
            }
            return sInstance;
        }
    }

    //事件名 -> 次数
    public Dictionary<string, int> mCounts = new Dictionary<string, int>();

    /// <summary>
    /// A key that was never counted returns 0, because TryGetValue leaves count at its default when
    /// the key is missing.
    /// </summary>
    public int GetCount(string key)
    {
        int count;
        mCounts.TryGetValue(key, out count);
        return count;
    }

    /// <summary>
    /// The first call for a key stores 1 and each later call adds 1; there is no upper bound or
    /// reset here.
    /// </summary>
    private void Count(string key)
    {
        mCounts[key] = GetCount(key) + 1;
    }

    //关卡
    public void TaskTest() { Count("TaskTest"); }
    /// <summary>
    /// Method names and keys differ: this one counts under "GetScore", so read it back with
    /// GetCount("GetScore").
    /// </summary>
    public void GetScoreData() { Count("GetScore"); }
    public void MaxscoreData() { Count("Maxscore"); }
    public void PVEShareCountData() { Count("PVEShare"); }
    public void PVPShareCountData() { Count("PVPShare"); }
    public void HurtPlayCountData() { Count("HurtPlay"); }
    public void IsFirstDeadData() { Count("IsFirstDead"); }
    public void EnterCloudCount() { Count("EnterCloud"); }
    public void NewComerGuideStateData() { Count("NewComerGuideState"); }
    public void TaskDayComplateCountData() { Count("TaskDayComplate"); }
    public void BootCapterUseCountData() { Count("BootCapterUse"); }
    public void PvpGetDaoJuHeZiCountData() { Count("PvpGetDaoJuHeZi"); }

    //宠物技能
    public void PetSkillDataCount() { Count("PetSkillCount"); }
    /// <summary>
    /// Counts under "PetSkill", a key separate from the "PetSkillCount" used by the method above.
    /// </summary>
    public void PetSkillData() { Count("PetSkill"); }

    //Boss
    public void BossIdData() { Count("BossId"); }
    /// <summary>
    /// Each obstacle id gets its own key; for id 7 the count is kept under "BossObstacle_7".
    /// </summary>
    public void BossObstacleIdData(int obstacleId) { Count("BossObstacle_" + obstacleId); }
    public void WinBossCountData() { Count("WinBoss"); }
    public void EnterBossSceneData() { Count("EnterBossScene"); }
    /// <summary>
    /// Counts calls, not time: each call adds 1 under "BossTotalTime".
    /// </summary>
    public void BossTotalTimeData() { Count("BossTotalTime"); }

    //社交
    public void LaBaUseCountData() { Count("LaBaUse"); }
    public void FriendsDianzuanCountData() { Count("FriendsDianzuan"); }
    public void RankingDianzuanData() { Count("RankingDianzuan"); }

    //商城
    public void ShopBuyCountData(int vip, int shopId) { Count("ShopBuy_" + vip + "_" + shopId); }
}
