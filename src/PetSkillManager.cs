/*
 * Triggers the current pet's active skill during a run and shows its effect. The constructor calls
 * Init, which takes the pet-skill table from ReadAllTables, reads speed coefficients from
 * skill.ini and caches the main player controller. UseSkill chooses a branch from the pet's main
 * skill ID, mostly queuing a Buff on the controller, calling controller or UI methods, and showing
 * a timed effect through showEffect, with durations from PassiveSkill.GetPetSkillTime.
 * GetCurPetSkillCDTime derives the cooldown from the table and two skill-effect values.
 */
using UnityEngine;
using ALLGameTables;
using System.Collections.Generic;
using System;
//萌宠技能管理器
public class PetSkillManager
{
    /// <summary>
    /// Indexed directly with Pet.GetCurPetIndex below, so the current pet index must have a row.
    /// </summary>
    Dictionary<int, PetSkillTable> mPetSkillMap;

    //巧克力时间，加速倍数
    float mAddSpeedCoef;

    //巧克力时间，放缓倍数
    float mReduceSpeedCoef;

    MainPlayerController mMainPlayerController;

    BuffType[] mBuffTypes = new BuffType[] { BuffType.Sprint, BuffType.Collect, BuffType.Fly, BuffType.SweetRing, BuffType.SpeedUp, BuffType.SpeedUp };

    public PetSkillManager()
    {
        Init();
    }

    public float GetCurPetSkillCDTime()
    {
        // Cooldown is (CoolTime minus the flat cut in skillEffectValues[15]) times (1 minus the
        // fraction in [16]); e.g. 20, 2 and 0.1 give 18 × 0.9 = 16.2. A negative pet index returns
        // -1.
        int CurPetId = Pet.GetCurPetIndex();
        if (CurPetId >= 0)
        {
            float fPetCDTime = mPetSkillMap[CurPetId].CoolTime;
            fPetCDTime -= SkillEffectMgr.Instance.skillEffectValues[15];
            fPetCDTime *= (1 - SkillEffectMgr.Instance.skillEffectValues[16]);
            return fPetCDTime;
        }
        return -1;
    }

    public void Init()
    {
        if (mPetSkillMap == null)
        {
            mPetSkillMap = ALLGameTables.ReadAllTables.Instance.PetSkillTables;

            // If LoadFromFile fails, both coefficients keep the float default of 0.
            IniReader lReader = new IniReader("skill.ini");
            if (lReader.LoadFromFile())
            {
                mAddSpeedCoef = lReader.ReadFloat("Coef", "AddSpeedCoef", 2);
                mReduceSpeedCoef = lReader.ReadFloat("Coef", "ReduceSpeedCoef", 0.5f);
            }
        }
        // Outside the guard, so every Init call refreshes the controller reference.
        mMainPlayerController = MainPlayerController.Instance;
    }
    /// <summary>
    /// 触发可以使用的萌宠技能
    /// </summary>
    public void UseSkill(bool bFightGame = false)
    {
        // Pet levels are 1-based; a result below 0 is logged and clamped to the first level's
        // index.
        int lLevelIdx = Pet.GetCurPetLevel() - 1;
        if (lLevelIdx < 0)
        {
            Debug.Log("Use Pet Skill Error");
            lLevelIdx = 0;
        }

        // These three steps run for every skill, before the skill ID is checked.
        PetAnimationMgr.Instance.doJump();

        MainItemTime.Instance._isPetSkill = true;

        MainPlayerController.Instance.AddPetEffect();

        // An unmatched skill ID skips the switch but still sets petskillName and records
        // statistics below.
        switch ( (int)Pet.getCurPetMainSkillID())
        {
            case (int)PetSkillLogic.Accelerated:
                //加速技能
                if (bFightGame)
                {
                    // In a fight game speed comes from the table's LevelValue at the current level
                    // index, which must exist; otherwise a SpeedUp buff lasting the pet skill time
                    // is queued instead.
                    mMainPlayerController.FightSpeeding(mPetSkillMap[Pet.GetCurPetIndex()].LevelValue[lLevelIdx], mAddSpeedCoef);
                }
                else
                {
                    mMainPlayerController.buffs.Enqueue(new Buff(BuffType.SpeedUp, 
                        PassiveSkill.Instance.GetPetSkillTime(), mAddSpeedCoef, 0, 0));

                    showEffect(1, PassiveSkill.Instance.GetPetSkillTime());
                }
                GameDataStatistics.Intance.PetSkillDataCount();
                break;

            case (int)PetSkillLogic.ScoreDoubling:
                //加分翻倍
                MainPlayerController.Instance.StartDoubleCoinBuff(0);
                MainItemTime.Instance.ShowItem(MainItemTime.Item.DoubelGold, PassiveSkill.Instance.GetPetSkillTime());
                GameDataStatistics.Intance.PetSkillDataCount();
                break;
            case (int)PetSkillLogic.Summon:
                mMainPlayerController.buffs.Enqueue(new Buff(BuffType.Collect, 
                    PassiveSkill.Instance.GetPetSkillTime(),0,0,0));

                showEffect(3, PassiveSkill.Instance.GetPetSkillTime());
                GameDataStatistics.Intance.PetSkillDataCount();
                break;
            case (int)PetSkillLogic.DefensiveShield:
                MainPlayerController.Instance.StartPetBuff(MainItemTime.Item.Defence);
                // Both shield skills queue an Invincible buff for the pet skill time, passing
                // mAddSpeedCoef as its coefficient.
                mMainPlayerController.buffs.Enqueue(new Buff(BuffType.Invincible, PassiveSkill.Instance.GetPetSkillTime(), mAddSpeedCoef, 0, 0));
                MainPlayerController.Instance._isDeRateOnceHit = true;
                GameDataStatistics.Intance.PetSkillDataCount();
                MainItemTime.Instance.ShowItem(MainItemTime.Item.Defence, PassiveSkill.Instance.GetPetSkillTime());
                break;
            case (int)PetSkillLogic.BahamutShield:
                mMainPlayerController.buffs.Enqueue(new Buff(BuffType.Invincible, PassiveSkill.Instance.GetPetSkillTime(), mAddSpeedCoef, 0, 0));
                showEffect(5, PassiveSkill.Instance.GetPetSkillTime());
                GameDataStatistics.Intance.PetSkillDataCount();
                break;
            case (int)PetSkillLogic.LightningRun:
                int lCount = mPetSkillMap[Pet.GetCurPetIndex()].LevelValue.Count;
                mMainPlayerController.buffs.Enqueue(new Buff(BuffType.Sprint, PassiveSkill.Instance.GetPetSkillTime(),
                     mAddSpeedCoef, 0, 0));
                MainItemTime.Instance.ShowItem(MainItemTime.Item.Sprint, PassiveSkill.Instance.GetPetSkillTime());
                showEffect(6, PassiveSkill.Instance.GetPetSkillTime());
                GameDataStatistics.Intance.PetSkillDataCount();
                break;
            // 黑白
            case (int)PetSkillLogic.BlackWhite:
                // This case and the next two do not call PetSkillDataCount, unlike the cases
                // above.
                MainPlayerController.Instance.StartPetBuff(MainItemTime.Item.BlackWhite);
                MainPlayerController.Instance.AddPetClock();
                MainPlayerController.Instance.DynamicItemStop();
                SoundManager.instance.stopAllMusic();
                CameraPosition.Instance.setCameraFilterBlackAndWhite();
                MainItemTime.Instance.ShowItem(MainItemTime.Item.BlackWhite, PassiveSkill.Instance.GetPetSkillTime());
                break;
            case (int)PetSkillLogic.ObsbaleToCoin:
                MainPlayerController.Instance.StartPetBuff(MainItemTime.Item.ObsToCoin);
                MainPlayerController.Instance.obstacleToCoin();
                MainItemTime.Instance.ShowItem(MainItemTime.Item.ObsToCoin, PassiveSkill.Instance.GetPetSkillTime());
                break;
            case (int)PetSkillLogic.Fire:
                MainPlayerController.Instance.StartPetBuff(MainItemTime.Item.TheWave);
                MainPlayerController.Instance.FireTheWave();
                MainItemTime.Instance.ShowItem(MainItemTime.Item.TheWave, PassiveSkill.Instance.GetPetSkillTime());
                break;

        }
        // Stores the pet index, not the skill ID.
        PetSkillUIItem.petskillName = Pet.GetCurPetIndex() ;
        GameDataStatistics.Intance.PetSkillData();
    }
    /// <summary>
    /// petIndex picks a prefab, not a pet: 1 and 6 share one effect, 3 and 5 share another, 4 has
    /// its own, and 2 or any other value leaves the path empty.
    /// </summary>
    public void showEffect(int petIndex, float time)
    {
        string path = string.Empty;
        switch (petIndex)
        {
            case 1:
                path = "Prefabs/Effect/daoju/Effect_jiasu";
                break;

            case 2:
                break;
            case 3:
                path = "Prefabs/Effect/daoju/Effect_citie";
                break;
            case 4:
                path = "Prefabs/Effect/daoju/Effect_dunpai";
                break;
            case 5:
                path = "Prefabs/Effect/daoju/Effect_citie";
                break;
            case 6:
                path = "Prefabs/Effect/daoju/Effect_jiasu";
                break;
        }
        // effect.name is read before the null test below, so petIndex must map to an existing
        // prefab.
        GameObject effect = Resources.Load(path) as GameObject;
        string str = effect.name + "(Clone)";
        // Uses the name Unity gives instantiated copies, the prefab name plus "(Clone)".
        EffectMgr.Instance.IshaveEffect(str);
        // A new effect is created only while EffectMgr.effectCount is below 5, and each one added
        // here increments it.
        if (effect != null && EffectMgr.Instance.effectCount < 5)
        {
            GameObject tmpEffect = (GameObject)UnityEngine.Object.Instantiate(effect, MainPlayerController.Instance.transform.position, Quaternion.identity);
            if (tmpEffect != null)
            {
                tmpEffect.transform.parent = MainPlayerController.Instance.transform;
                // After parenting, the effect is raised 0.5 units above the player in local space.
                tmpEffect.transform.localPosition = new Vector3(tmpEffect.transform.localPosition.x, tmpEffect.transform.localPosition.y + 0.5f, tmpEffect.transform.localPosition.z);
                tmpEffect.transform.localRotation = Quaternion.identity;
                EffectMgr.Instance.AddEffect(tmpEffect);
                EffectMgr.Instance.effectCount++;
                DestroyEffect script = tmpEffect.transform.GetComponent<DestroyEffect>();
                // The duration is handed over only when the prefab carries DestroyEffect;
                // otherwise time goes unused.
                if (script)
                {
                    script.time = time;
                }
            }
           
        }
      
    }
}
