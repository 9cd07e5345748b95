/*
 * Plays audio by integer ID. RegisterSoundModel takes a 1-based model number and follows it
 * through mSoundModelList to group IDs, through mSoundGroupList to sound IDs, and through
 * mSoundMap to a Resources path. Before loading those clips into mAudioMap, it destroys the clips
 * loaded before. PlaySound and PlayeSoundEffect then fetch a clip from mAudioMap by ID and play it
 * on the music or the effect source, and the nested enums name those IDs by model and purpose.
 * Music and effect on/off settings persist in PlayerPrefs as 1 or 0 and take effect by activating
 * or deactivating the two source GameObjects.
 */
using UnityEngine;
using System.Collections.Generic;

//通过ID播放音效
public class SoundMgr : MonoBehaviour
{
    //音乐播放器
    public AudioSource m_SoundMgr;
    //音效播放器
    public AudioSource m_SoundEffectMgr;
    /// <summary>
    /// Awake reads the AudioSource from each of these two objects and overwrites m_SoundMgr and
    /// m_SoundEffectMgr with them, so both objects must be assigned and carry an AudioSource before
    /// Awake runs.
    /// </summary>
    public GameObject mMusic;
    public GameObject mSoundEffect;

    //音频字典
    private Dictionary<int, AudioClip> mAudioMap = new Dictionary<int, AudioClip>();

    //音效模块     一个模块中存放多个音效组   
    private List<SoundModel> mSoundModelList = new List<SoundModel>();

    //音效组       一个音效组中包含一个或多个音效
    private List<SoundGroup> mSoundGroupList = new List<SoundGroup>();
    //音效 
    private List<SoundTable> mSoundTableList = new List<SoundTable>();

    //音效管理音效    根据音效ID获取音效
    private Dictionary<int, SoundTable> mSoundMap = new Dictionary<int, SoundTable>();

    //音效模块
    public enum Model
    {
        /// <summary>
        /// Values start at 1 because RegisterSoundModel subtracts 1 to index mSoundModelList:
        /// passing (int)Model.Boss, which is 5, reads entry 4.
        /// </summary>
        UI_Common = 1,
        UI_Renew = 2,
        UI_ChangeCloth = 3,
        Jiesuan = 4,
        Boss = 5,
        PVE_Forever = 6,
        PVE_Chanllenge = 7,
        PVP_Item = 8,
        PVP_Speed = 9,
        PVP_Dating = 10,
        Guide = 11,
        Story = 12, /* 剧情 */
    }

    //音效组
    public enum UI
    {
        /// <summary>
        /// Values here and in the enums below are sound IDs used as keys of mSoundMap and
        /// mAudioMap, not positions, and member order does not follow numeric order.
        /// </summary>
        Music_Menu = 176,
        Music_Loading = 175,
        Voice_Welcome = 174,
        Sound_LevelUp = 169,
        Sound_GetReward = 168,
        Sound_Operation_Fail = 171,
        Sound_Praise_Success = 172,
        Sound_Warning = 173,
        Sound_Sign = 164,
        Sound_Ranking_Refresh = 162,
        Voice_Helper_Ranking_Praise = 179,
        Sound_Ranking_Number = 161,
        Sound_Ranking_Roll = 163,
        Sound_Eject_TipWindow = 167,
        Sound_Btn_No = 165,
        Sound_Btn_Yes = 166,
        Sound_Btn_Start = 178,
        Sound_Btn_SelectMode = 177,
        Sound_Chat = 160,
        Sound_NewMessage = 170,
        Sound_Dress_Change = 158,
        Sound_Dress_Up = 159,
        Sound_Seal = 157,
    }
    public enum PVE
    {
        Sound_Item_GetBuff = 15,

        /// <summary>
        /// Role voices come in pairs: role n's Impact is 16 + 2(n-1) and its Success one more, so
        /// role3 gives 20 and 21.
        /// </summary>
        role1_Voice_QTE_Cobweb_Impact = 16,
        role1_Voice_QTE_Cobweb_Success = 17,
        role2_Voice_QTE_Cobweb_Impact = 18,
        role2_Voice_QTE_Cobweb_Success = 19,
        role3_Voice_QTE_Cobweb_Impact = 20,
        role3_Voice_QTE_Cobweb_Success = 21,
        role4_Voice_QTE_Cobweb_Impact = 22,
        role4_Voice_QTE_Cobweb_Success = 23,
        Sound_Impact_Cobweb = 221,
        Sound_Revive = 227,
        Sound_Role_Burn = 228,
        Sound_Role_Faint = 229,
        Sound_Role_Fall = 230,
        Sound_Role_Flat = 231,
        Sound_Role_Frozen = 232,
    }
    public enum PVP_Item_Music
    {
        /// <summary>
        /// Each role's block holds the same items shifted by 21: role1_Voice_PVP_Getitem is 74,
        /// role2 95, role3 116, role4 137, and the same step holds for every item in this enum.
        /// </summary>
        role1_Voice_PVP_Getitem = 74,
        role1_Voice_PVP_UFO_Effect = 84,
        role1_Voice_PVP_UFO_Use = 85,
        role1_Voice_PVP_Magnet_Use = 77,
        role1_Voice_PVP_Bomb_Get = 68,
        role1_Voice_PVP_Bomb_Use = 69,
        role1_Voice_PVP_Shield_Use = 79,
        role1_Voice_PVP_Speedup_Use = 83,
        role1_Voice_PVP_Wine_Effect = 86,
        role1_Voice_PVP_Wine_Use = 87,
        role1_Voice_PVP_Snow_Effect = 80,
        role1_Voice_PVP_Snow_Use = 82,
        role1_Voice_PVP_Clover_Effect = 70,
        role1_Voice_PVP_Guard_Effect = 75,
        role1_Voice_PVP_Guard_Use = 76,
        role1_Voice_PVP_Fog_Use = 73,
        role1_Voice_PVP_Clover_Use = 71,
        role1_Voice_PVP_Shield_Effect = 78,
        role1_Voice_PVP_Snow_Effect2 = 81,
        role1_Voice_PVP_Bomb_Effect = 67,

        role2_Voice_PVP_Getitem = 95,
        role2_Voice_PVP_UFO_Effect = 105,
        role2_Voice_PVP_UFO_Use = 106,
        role2_Voice_PVP_Magnet_Use = 98,
        role2_Voice_PVP_Bomb_Get = 89,
        role2_Voice_PVP_Bomb_Use = 90,
        role2_Voice_PVP_Shield_Use = 100,
        role2_Voice_PVP_Speedup_Use = 104,
        role2_Voice_PVP_Wine_Effect = 107,
        role2_Voice_PVP_Wine_Use = 108,
        role2_Voice_PVP_Snow_Effect = 101,
        role2_Voice_PVP_Snow_Use = 103,
        role2_Voice_PVP_Clover_Effect = 91,
        role2_Voice_PVP_Guard_Effect = 96,
        role2_Voice_PVP_Guard_Use = 97,
        role2_Voice_PVP_Fog_Use = 94,
        role2_Voice_PVP_Clover_Use = 92,
        role2_Voice_PVP_Shield_Effect = 99,
        role2_Voice_PVP_Snow_Effect2 = 102,
        role2_Voice_PVP_Bomb_Effect = 88,


        role3_Voice_PVP_Getitem = 116,
        role3_Voice_PVP_UFO_Effect = 126,
        role3_Voice_PVP_UFO_Use = 127,
        role3_Voice_PVP_Magnet_Use = 119,
        role3_Voice_PVP_Bomb_Get = 110,
        role3_Voice_PVP_Bomb_Use = 111,
        role3_Voice_PVP_Shield_Use = 121,
        role3_Voice_PVP_Speedup_Use = 125,
        role3_Voice_PVP_Wine_Effect = 128,
        role3_Voice_PVP_Wine_Use = 129,
        role3_Voice_PVP_Snow_Effect = 122,
        role3_Voice_PVP_Snow_Use = 124,
        role3_Voice_PVP_Clover_Effect = 112,
        role3_Voice_PVP_Guard_Effect = 117,
        role3_Voice_PVP_Guard_Use = 118,
        role3_Voice_PVP_Fog_Use = 115,
        role3_Voice_PVP_Clover_Use = 113,
        role3_Voice_PVP_Shield_Effect = 120,
        role3_Voice_PVP_Snow_Effect2 = 123,
        role3_Voice_PVP_Bomb_Effect = 109,

        role4_Voice_PVP_Getitem = 137,
        role4_Voice_PVP_UFO_Effect = 147,
        role4_Voice_PVP_UFO_Use = 148,
        role4_Voice_PVP_Magnet_Use = 140,
        role4_Voice_PVP_Bomb_Get = 131,
        role4_Voice_PVP_Bomb_Use = 132,
        role4_Voice_PVP_Shield_Use = 142,
        role4_Voice_PVP_Speedup_Use = 146,
        role4_Voice_PVP_Wine_Effect = 149,
        role4_Voice_PVP_Wine_Use = 150,
        role4_Voice_PVP_Snow_Effect = 143,
        role4_Voice_PVP_Snow_Use = 145,
        role4_Voice_PVP_Clover_Effect = 133,
        role4_Voice_PVP_Guard_Effect = 138,
        role4_Voice_PVP_Guard_Use = 139,
        role4_Voice_PVP_Fog_Use = 136,
        role4_Voice_PVP_Clover_Use = 134,
        role4_Voice_PVP_Shield_Effect = 141,
        role4_Voice_PVP_Snow_Effect2 = 144,
        role4_Voice_PVP_Bomb_Effect = 130,


    }
    public enum PVP_Item_Sound
    {
        Sound_Item_Appear = 50,
        Sound_Item_Elastic = 51,
        Sound_Transform = 60,
        Sound_Item_Use = 52,
        Sound_Ufo_Effect = 61,
        Sound_Ufo_Move = 62,
        Sound_Ufo_Sound = 63,
        Sound_Bomb_Countdown = 37,
        Sound_Bomb_Explode = 38,
        Sound_Wine_Effect = 64,
        Sound_Wine_Hit = 65,
        Sound_Wine_Release = 66,
        Sound_Snowball_Effect = 57,
        Sound_Snowball_Hit = 58,
        Sound_Snowman_Jump = 59,
        Sound_Clover_Effect = 43,
        Sound_Clover_Release = 44,
        Sound_Guard_Continue = 46,
        Sound_Guard_Immune = 48,
        Sound_Fog_Create = 45,
        Sound_Bomb_Release = 40,
        Sound_Box_Destroy = 41,
        Sound_Shield_Continue = 53,
        Sound_Shield_Effect = 54,
        Sound_Shield_Reflection = 55,
        Sound_Shield_Vanish = 56,
        Sound_Bubble_Break = 42
    }
    public enum PVE_Speed_SavePower
    {
        Sound_Power_Full = 151,
        Sound_Power_Use = 152
    }
    public enum PVP_sys
    {
        Sound_Victory = 35,
        Sound_Victory_Cheer = 36,
        Sound_Failure = 31,
        Sound_Failure_Boo = 32,
        Sound_Countdown = 30,
        Sound_Go = 34,
        Sound_Firework = 33
    }
    public enum PVP_Dating
    {
        Music_Hall = 153,
        Sound_Hall_Ticktock = 156,
        Sound_Hall_StartGame = 155
    }
    public enum PVE_BambooCopter
    {
        Sound_Fly_Copter = 209
    }
    public enum PVE_Chanllenge
    {
        /// <summary>
        /// Members name role pairs; IDs run 24 to 29 in the order 1-2, 1-3, 1-4, 2-3, 2-4, 3-4.
        /// </summary>
        Voice_Versus_1_2 = 24,
        Voice_Versus_1_3 = 25,
        Voice_Versus_1_4 = 26,
        Voice_Versus_2_3 = 27,
        Voice_Versus_2_4 = 28,
        Voice_Versus_3_4 = 29
    }
    public enum CustomsPass_obstacle
    {
        Sound_Train = 233
    }
    public enum NewRecord
    {
        /// <summary>
        /// Role n maps to 384 + n.
        /// </summary>
        role1_Voice_NewRecord = 385,
        role2_Voice_NewRecord = 386,
        role3_Voice_NewRecord = 387,
        role4_Voice_NewRecord = 388
    }
    public enum Boss
    {
        /// <summary>
        /// Music_Boss1 shares the value 1 with Model.UI_Common; model numbers index a list while
        /// sound IDs key the dictionaries, so the two never meet.
        /// </summary>
        Music_Boss1 = 1,

        Sound_Boss1_Appear = 2,
        Sound_Boss1_Hit = 3,
        Sound_Boss1_Skill1 = 4,
        Sound_Boss1_Skill2 = 5,
        Sound_Boss1_Skill3 = 6,
        Voice_BOSS1_Start = 14,
        Voice_BOSS1_Angry = 7,
        Voice_BOSS1_Hurt = 10,
        Voice_BOSS1_End_Win = 9,
        Voice_BOSS1_End_Lose = 8,
        Voice_BOSS1_Skill1 = 11,
        Voice_BOSS1_Skill2 = 12,
        Voice_BOSS1_Skill3 = 13
    }

    public enum CustomsPass_BGM_1
    {
        Music_Scene1 = 204
    }

    public enum CustomsPass_BGM_2
    {
        Music_Scene2 = 205
    }

    public enum CustomsPass_BGM_3
    {
        Music_Scene3 = 206
    }

    public enum CustomsPass_Common
    {
        Sound_Impact_Elastic = 222,
        Sound_Impact_Ice = 223,
        Sound_Impact_Metal = 224,
        Sound_Impact_Stone = 225,
        Sound_Impact_Wood = 226,
        Sound_Get_Coin1 = 211,
        Sound_Get_Coin2 = 212,
        Sound_Get_Coin3 = 213,
        Sound_Get_Coin4 = 214,
        Sound_Get_Coin5 = 215,
        Sound_Get_Coin6 = 216,
        Sound_Get_Coin7 = 217,
        Sound_Get_Coin8 = 218,
        Sound_Get_CoinBag = 219,
        Sound_Fly_Wing = 210
    }

    public enum PVE_Chanllenge_win
    {
        /// <summary>
        /// Win is 333 + n and Lose 337 + n for role n; role2 gives 335 and 339.
        /// </summary>
        role1_Voice_challenge_Win = 334,
        role1_Voice_challenge_Lose = 338,
        role2_Voice_challenge_Win = 335,
        role2_Voice_challenge_Lose = 339,
        role3_Voice_challenge_Win = 336,
        role3_Voice_challenge_Lose = 340,
        role4_Voice_challenge_Win = 337,
        role4_Voice_challenge_Lose = 341
    }
    public enum PVE_Chanllenge_Attach
    {
        role1_Voice_challenge_Provoke = 342,
        role1_Voice_challenge_Pursuit = 343,
        role2_Voice_challenge_Provoke = 344,
        role2_Voice_challenge_Pursuit = 345,
        role3_Voice_challenge_Provoke = 346,
        role3_Voice_challenge_Pursuit = 347,
        role4_Voice_challenge_Provoke = 348,
        role4_Voice_challenge_Pursuit = 349
    }

    public enum Story
    {
        Music_Story = 350,

        Sound_Story_Cheers = 353,
        Sound_Story_Explode = 354,
        Sound_Story_Laugh = 355,
        Sound_Story_Noisy = 356,
        Sound_Story_Space = 357,
        Sound_Story_Thunder = 358,
        Sound_Speech_Bubble = 351,
        Sound_Story_Alarm = 352
    }
    public enum UIRenew
    {
        /// <summary>
        /// Five voices per role, each role's block 5 above the previous one: role1_Voice_Renew_Car
        /// is 359, role2 364, role3 369, role4 374.
        /// </summary>
        role1_Voice_Renew_Car = 359,
        role1_Voice_Renew_Dress = 360,
        role1_Voice_Renew_Pet = 361,
        role1_Voice_Renew_Role = 362,
        role1_Voice_Renew_Success = 363,
        role2_Voice_Renew_Car = 364,
        role2_Voice_Renew_Dress = 365,
        role2_Voice_Renew_Pet = 366,
        role2_Voice_Renew_Role = 367,
        role2_Voice_Renew_Success = 368,
        role3_Voice_Renew_Car = 369,
        role3_Voice_Renew_Dress = 370,
        role3_Voice_Renew_Pet = 371,
        role3_Voice_Renew_Role = 372,
        role3_Voice_Renew_Success = 373,
        role4_Voice_Renew_Car = 374,
        role4_Voice_Renew_Dress = 375,
        role4_Voice_Renew_Pet = 376,
        role4_Voice_Renew_Role = 377,
        role4_Voice_Renew_Success = 378
    }
    public enum Pet_Show
    {
        Voice_RiderShow1 = 379,
        Voice_RiderShow2 = 380,
        Voice_RiderShow3 = 381,
        Voice_RiderShow4 = 382,
        Voice_RiderShow5 = 383,
        Voice_RiderShow6 = 384
    }

    public enum UI_ChangeCloth
    {
        Voice_PetShow1 = 192,
        Voice_PetShow2 = 193,
        Voice_PetShow3 = 194,
        Voice_PetShow4 = 195,
        /// <summary>
        /// PetShow5 and PetShow6 continue at 389 and 390 rather than after 195, so these IDs are
        /// not one contiguous range.
        /// </summary>
        Voice_PetShow5 = 389,
        Voice_PetShow6 = 390
    }
    public enum DropUp
    {
        Sound_Chest_Open = 197,
        Sound_Chest_Get = 196
    }

    public enum Guide
    {
        Voice_Helper_Guide1 = 181,
        /// <summary>
        /// Guide10 is 182, between Guide1 and Guide2, so IDs 181 to 190 are all used but not in
        /// name order.
        /// </summary>
        Voice_Helper_Guide2 = 183,
        Voice_Helper_Guide3 = 184,
        Voice_Helper_Guide4 = 185,
        Voice_Helper_Guide5 = 186,
        Voice_Helper_Guide6 = 187,
        Voice_Helper_Guide7 = 188,
        Voice_Helper_Guide8 = 189,
        Voice_Helper_Guide9 = 190,
        Voice_Helper_Guide10 = 182
    }

    public enum Pet_Skill
    {
        Sound_PetSkill_Use = 191
    }

    public enum ItemTime
    {
        Sound_Buff_TimesUp = 207
    }
    public enum CustomsPass_Item
    {
        Sound_Magnet_Continue = 198,
        Sound_Speedup_Continue = 201
    }

    public enum PlayerSound_Jump
    {
        role1_Voice_Action_Jump = 266,
        role2_Voice_Action_Jump = 267,
        role3_Voice_Action_Jump = 268,
        role4_Voice_Action_Jump = 269
    }

    public enum PlayerSound_PassCustom
    {
        /// <summary>
        /// Each role takes eight consecutive IDs, five actions then three section voices: role1
        /// uses 234 to 241, role2 242 to 249, up to role4 ending at 265.
        /// </summary>
        role1_Voice_Action_Burn = 234,
        role1_Voice_Action_Faint = 235,
        role1_Voice_Action_Fall = 236,
        role1_Voice_Action_Flat = 237,
        role1_Voice_Action_Frozen = 238,
        role2_Voice_Action_Burn = 242,
        role2_Voice_Action_Faint = 243,
        role2_Voice_Action_Fall = 244,
        role2_Voice_Action_Flat = 245,
        role2_Voice_Action_Frozen = 246,
        role3_Voice_Action_Burn = 250,
        role3_Voice_Action_Faint = 251,
        role3_Voice_Action_Fall = 252,
        role3_Voice_Action_Flat = 253,
        role3_Voice_Action_Frozen = 254,
        role4_Voice_Action_Burn = 258,
        role4_Voice_Action_Faint = 259,
        role4_Voice_Action_Fall = 260,
        role4_Voice_Action_Flat = 261,
        role4_Voice_Action_Frozen = 262,
        role1_Voice_Section_Q = 239,
        role1_Voice_Section_T_Continue = 240,
        role1_Voice_Section_T_Start = 241,
        role2_Voice_Section_Q = 247,
        role2_Voice_Section_T_Continue = 248,
        role2_Voice_Section_T_Start = 249,
        role3_Voice_Section_Q = 255,
        role3_Voice_Section_T_Continue = 256,
        role3_Voice_Section_T_Start = 257,
        role4_Voice_Section_Q = 263,
        role4_Voice_Section_T_Continue = 264,
        role4_Voice_Section_T_Start = 265
    }
    public enum PlayerSound_ChangeCloth
    {
        /// <summary>
        /// Four IDs per role, DressShow1 to 3 then DressUp: role n's DressShow1 is 305 + 4(n-1) and
        /// its DressUp that plus 3, so role2 gives 309 and 312.
        /// </summary>
        role1_Voice_DressUp = 308,
        role1_Voice_DressShow1 = 305,
        role1_Voice_DressShow2 = 306,
        role1_Voice_DressShow3 = 307,
        role2_Voice_DressUp = 312,
        role2_Voice_DressShow1 = 309,
        role2_Voice_DressShow2 = 310,
        role2_Voice_DressShow3 = 311,
        role3_Voice_DressUp = 316,
        role3_Voice_DressShow1 = 313,
        role3_Voice_DressShow2 = 314,
        role3_Voice_DressShow3 = 315,
        role4_Voice_DressUp = 320,
        role4_Voice_DressShow1 = 317,
        role4_Voice_DressShow2 = 318,
        role4_Voice_DressShow3 = 319
    }

    public enum PlayerSound_Boss
    {
        /// <summary>
        /// Three IDs per role in the order Engage, Lose, Win: role n's Engage is 270 + 3(n-1), Lose
        /// one more and Win two more.
        /// </summary>
        role1_Voice_Boss_Engage = 270,
        role1_Voice_Boss_Win = 272,
        role1_Voice_Boss_Lose = 271,
        role2_Voice_Boss_Engage = 273,
        role2_Voice_Boss_Win = 275,
        role2_Voice_Boss_Lose = 274,
        role3_Voice_Boss_Engage = 276,
        role3_Voice_Boss_Win = 278,
        role3_Voice_Boss_Lose = 277,
        role4_Voice_Boss_Engage = 279,
        role4_Voice_Boss_Win = 281,
        role4_Voice_Boss_Lose = 280
    }

    public enum PlayerSound_Relax
    {
        role1_Voice_Action_Free = 301,
        role2_Voice_Action_Free = 302,
        role3_Voice_Action_Free = 303,
        role4_Voice_Action_Free = 304
    }
    public enum PlayerSound_Intro
    {
        role1_Voice_Action_Intro = 321,
        role2_Voice_Action_Intro = 322,
        role3_Voice_Action_Intro = 323,
        role4_Voice_Action_Intro = 324
    }

    public enum Pvp_win
    {
        /// <summary>
        /// Win is 325 + n and Lose 329 + n for role n.
        /// </summary>
        role1_Voice_PVP_Win = 326,
        role1_Voice_PVP_Lose = 330,
        role2_Voice_PVP_Win = 327,
        role2_Voice_PVP_Lose = 331,
        role3_Voice_PVP_Win = 328,
        role3_Voice_PVP_Lose = 332,
        role4_Voice_PVP_Win = 329,
        role4_Voice_PVP_Lose = 333
    }

    /// <summary>
    /// Set only in Awake; Instance stays null until a SoundMgr wakes, and the last one to wake
    /// replaces any earlier one.
    /// </summary>
    private static SoundMgr instance = null;
    public static SoundMgr Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;

        m_SoundMgr = mMusic.GetComponent<AudioSource>();
        m_SoundEffectMgr = mSoundEffect.GetComponent<AudioSource>();

        // Applies the saved toggles after the sources are fetched; on a first run both keys are
        // absent and get written as 1, so music and effects start enabled.
        Initsssound();
    }

    //添加音效
    public void LoadSound(int i, string fileName)
    {
        // A null or empty name adds no entry, so a later play of that ID throws
        // KeyNotFoundException. Resources.Load gives null for an absent asset and the as cast
        // gives null for a non-clip asset; either way null is stored under the ID.
        if (!string.IsNullOrEmpty(fileName))
        {
            AudioClip tAudioClip = Resources.Load(fileName) as AudioClip;
            // Add throws ArgumentException when the ID is already present, so a sound listed in
            // two groups of one model, or loaded twice without DestorySound in between, stops
            // registration at that point.
            mAudioMap.Add(i, tAudioClip);
        }
    }

    //播放音乐
    public void PlaySound(object o)
    {
        // o is unboxed as int, so it must box an int or an int-based enum; another boxed type
        // throws InvalidCastException, and an ID that is not loaded throws KeyNotFoundException.
        m_SoundMgr.clip = mAudioMap[(int)o];
        m_SoundMgr.Play();
    }

    //播放音效
    public void PlayeSoundEffect(object o)
    {
        // Same lookup as PlaySound but on the effect source; since one source holds one clip, a
        // new effect cuts off the previous one instead of overlapping it.
        m_SoundEffectMgr.clip = mAudioMap[(int)o];
        m_SoundEffectMgr.Play();
    }

    //注册音效
    public void RegisterSoundModel(int model)
    {
        // Clears and unloads every loaded clip first, so afterward only the newest model's sounds
        // are playable, including none added by earlier direct LoadSound calls.
        DestorySound();
        // model is 1-based: model 1 reads mSoundModelList[0], and 0 or a number above the count
        // throws ArgumentOutOfRangeException. Group IDs are 1-based into mSoundGroupList too,
        // while sound IDs are keys of mSoundMap, where an absent ID throws KeyNotFoundException.
        List<int> sound_group_list = mSoundModelList[model - 1].SoundGroup;
        foreach (int soderId in sound_group_list)
        {
            List<int> sound_list = mSoundGroupList[soderId - 1].SoundID;
            foreach (int sound in sound_list)
            {
                // The Resources path is the entry's Path and File joined with no separator, so a
                // folder in Path must end with its own slash.
                LoadSound(sound, this.mSoundMap[sound].Path + this.mSoundMap[sound].File);
            }
        }
    }

    //卸载音效
    private void DestorySound()
    {
        // The keys are only read during the loop, so indexing the map is allowed; the map is
        // cleared after the loop, not inside it.
        foreach (int key in mAudioMap.Keys)
        {
            Destroy(mAudioMap[key]);
        }
        mAudioMap.Clear();
        // Runs after Clear so the map no longer holds the clips when unused assets are unloaded.
        Resources.UnloadUnusedAssets();
    }

    //初始化音效
    public void Initsssound()
    {

        if (getmusicsave())
        {
            PlayMusic();
        }
        else
        {
            StopMusic();
        }
        if (getsoundsave())
        {
            PlaySoundEffect();
        }
        else
        {
            StopSoundEffect();
        }
    }


    //关闭背景音乐
    public void StopMusic()
    {
        // Saves first, then deactivates mMusic; a deactivated object's AudioSource stops, so music
        // halts at once and stays off after a restart.
        setmusicsave(0);
        this.mMusic.gameObject.SetActive(false);
    }

    //关闭音效
    public void StopSoundEffect()
    {
        setsoundsave(0);
        this.mSoundEffect.gameObject.SetActive(false);
    }

    //播放背景音乐
    public void PlayMusic()
    {
        // Saves 1 and reactivates mMusic so that later PlaySound calls on the music source can be
        // heard.
        setmusicsave(1);
        this.mMusic.gameObject.SetActive(true);
    }

    //播放音效
    public void PlaySoundEffect()
    {
        setsoundsave(1);
        this.mSoundEffect.gameObject.SetActive(true);
    }

    void setmusicsave(int open)
    {
        // The 0 or 1 flag is stored as a float; getmusicsave treats exactly 1 as on and any other
        // stored value as off.
        PlayerPrefs.SetFloat("setmusicsave", open);
    }
    public bool getmusicsave()
    {
        // An absent key counts as on and is written back as 1, so the default is saved on the
        // first read.
        if (!PlayerPrefs.HasKey("setmusicsave"))
        {
            setmusicsave(1);
            return true;
        }
        else
        {
            if (PlayerPrefs.GetFloat("setmusicsave") == 1)
            {
                return true;
            }
            return false;
        }
    }

    void setsoundsave(int open)
    {
        // Stored as a float like the music flag, and read back by getsoundsave with the same
        // absent-key default of 1.
        PlayerPrefs.SetFloat("setsoundsave", open);
    }
    public bool getsoundsave()
    {
        if (!PlayerPrefs.HasKey("setsoundsave"))
        {
            setsoundsave(1);
            return true;
        }
        else
        {
            if (PlayerPrefs.GetFloat("setsoundsave") == 1)
            {
                return true;
            }
            return false;
        }
    }
}
