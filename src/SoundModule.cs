/*
 * Assigns fixed integer codes to sounds, music and voice lines, grouped by enums nested in xxx,
 * and defines three row shapes for JSON tables. ReadSoundFormJson loads one list per row type and
 * exposes them through a shared static instance that is built when the type is first used. A
 * SoundModel carries a list of ints and a SoundGroup carries a list of ints, but nothing here
 * resolves those ints into other rows. Each enum starts at an explicit value, and members without
 * one take the previous value plus one.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using LitJson;

//设置枚举
public class xxx
{
    /// <summary>
    /// Members run from 157 to 179. Blank lines do not affect numbering, so Sound_Btn_Yes is 166
    /// and Voice_Helper_Ranking_Praise is 179.
    /// </summary>
    public enum UI//157
    {
        Sound_Seal = 157 + 0,
        Sound_Dress_Change,
        Sound_Dress_Up,
        Sound_Chat,
        Sound_Ranking_Number,
        Sound_Ranking_Refresh,
        Sound_Ranking_Roll,
        Sound_Sign,
        Sound_Btn_No,
        Sound_Btn_Yes,

        Sound_Eject_TipWindow,
        Sound_GetReward,
        Sound_LevelUp,
        Sound_NewMessage,
        Sound_Operation_Fail,
        Sound_Praise_Success,
        Sound_Warning,
        Voice_Welcome,
        Music_Loading,
        Music_Menu,

        Sound_Btn_SelectMode,
        Sound_Btn_Start,
        Voice_Helper_Ranking_Praise,
    }

    /// <summary>
    /// These three single-member enums hold 204, 205 and 206 in sequence.
    /// </summary>
    public enum CustomsPass_BGM_1
    {
        Music_Scene1 = 204 + 0,
    }

    public enum CustomsPass_BGM_2
    {
        Music_Scene2 = 205 + 0,
    }

    public enum CustomsPass_BGM_3
    {
        Music_Scene3 = 206 + 0,
    }

    /// <summary>
    /// Values follow declaration order, not the digit in the name. Voice_Helper_Guide10 is second,
    /// so it gets 182, and Voice_Helper_Guide9 gets 190.
    /// </summary>
    public enum Guide
    {
        Voice_Helper_Guide1 = 181 + 0,
        Voice_Helper_Guide10,
        Voice_Helper_Guide2,
        Voice_Helper_Guide3,
        Voice_Helper_Guide4,
        Voice_Helper_Guide5,
        Voice_Helper_Guide6,
        Voice_Helper_Guide7,
        Voice_Helper_Guide8,
        Voice_Helper_Guide9,
    }

    public enum ItemTime
    {
        Sound_Buff_TimesUp = 207 + 0,
    }

    public enum DropUp
    {
        Sound_Chest_Get = 196 + 0,
        Sound_Chest_Open,
    }

    public enum Pet_Skill
    {
        Sound_PetSkill_Use = 191 + 0,
    }

	/// <summary>
	/// Members run from 30 to 36.
	/// </summary>
	public enum PVP_sys
	{
		Sound_Countdown = 30 + 0,
		Sound_Failure,
		Sound_Failure_Boo,
		Sound_Firework,
		Sound_Go,
		Sound_Victory,
		Sound_Victory_Cheer,
	}

	/// <summary>
	/// The explicit values skip 39, 47 and 49. Adding a member ahead of an explicit value can land
	/// on it, and C# accepts duplicate enum values without any error.
	/// </summary>
	public enum PVP_Item_Sound
	{
		Sound_Bomb_Countdown = 37 + 0,
		Sound_Bomb_Explode,
		Sound_Bomb_Release = 40,
		Sound_Box_Destroy,
		Sound_Bubble_Break,
		Sound_Clover_Effect,
		Sound_Clover_Release,
		Sound_Fog_Create,
		Sound_Guard_Continue,
		Sound_Guard_Immune = 48,
		Sound_Item_Appear = 50,
		Sound_Item_Elastic,
		Sound_Item_Use,
		Sound_Shield_Continue,
		Sound_Shield_Effect,
		Sound_Shield_Reflection,
		Sound_Shield_Vanish,
		Sound_Snowball_Effect,
		Sound_Snowball_Hit,
		Sound_Snowman_Jump,
		Sound_Transform,
		Sound_Ufo_Effect,
		Sound_Ufo_Move,
		Sound_Ufo_Sound,
		Sound_Wine_Effect,
		Sound_Wine_Hit,
		Sound_Wine_Release,
	}

	/// <summary>
	/// Each role has a block of three. Role n's Engage value is 270 + 3(n-1), so role3 is 276, and
	/// role4_Voice_Boss_Win ends the range at 281.
	/// </summary>
	public enum PlayerSound_Boss
	{
		role1_Voice_Boss_Engage = 270 + 0,
		role1_Voice_Boss_Lose,
		role1_Voice_Boss_Win,
		role2_Voice_Boss_Engage,
		role2_Voice_Boss_Lose,
		role2_Voice_Boss_Win,
		role3_Voice_Boss_Engage,
		role3_Voice_Boss_Lose,
		role3_Voice_Boss_Win,
		role4_Voice_Boss_Engage,
		role4_Voice_Boss_Lose,
		role4_Voice_Boss_Win,
	}

	/// <summary>
	/// Members run from 1 to 14, which shares numbers with Model.
	/// </summary>
	public enum Boss
	{
		Music_Boss1 = 1 + 0,
		Sound_Boss1_Appear,
		Sound_Boss1_Hit,
		Sound_Boss1_Skill1,
		Sound_Boss1_Skill2,
		Sound_Boss1_Skill3,
		Voice_BOSS1_Angry,
		Voice_BOSS1_End_Lose,
		Voice_BOSS1_End_Win,
		Voice_BOSS1_Hurt,
		Voice_BOSS1_Skill1,
		Voice_BOSS1_Skill2,
		Voice_BOSS1_Skill3,
		Voice_BOSS1_Start,
	}

	public enum NewRecord
	{
		role1_Voice_NewRecord = 385 + 0,
		role2_Voice_NewRecord,
		role3_Voice_NewRecord,
		role4_Voice_NewRecord,
	}

	/// <summary>
	/// Each role has eight members. Role n's Burn value is 234 + 8(n-1), so
	/// role4_Voice_Section_T_Start is 265, just below PlayerSound_Jump's 266.
	/// </summary>
	public enum PlayerSound_PassCustom
	{
		role1_Voice_Action_Burn = 234 + 0,
		role1_Voice_Action_Faint,
		role1_Voice_Action_Fall,
		role1_Voice_Action_Flat,
		role1_Voice_Action_Frozen,
		role1_Voice_Section_Q,
		role1_Voice_Section_T_Continue,
		role1_Voice_Section_T_Start,
		role2_Voice_Action_Burn,
		role2_Voice_Action_Faint,
		role2_Voice_Action_Fall,
		role2_Voice_Action_Flat,
		role2_Voice_Action_Frozen,
		role2_Voice_Section_Q,
		role2_Voice_Section_T_Continue,
		role2_Voice_Section_T_Start,
		role3_Voice_Action_Burn,
		role3_Voice_Action_Faint,
		role3_Voice_Action_Fall,
		role3_Voice_Action_Flat,
		role3_Voice_Action_Frozen,
		role3_Voice_Section_Q,
		role3_Voice_Section_T_Continue,
		role3_Voice_Section_T_Start,
		role4_Voice_Action_Burn,
		role4_Voice_Action_Faint,
		role4_Voice_Action_Fall,
		role4_Voice_Action_Flat,
		role4_Voice_Action_Frozen,
		role4_Voice_Section_Q,
		role4_Voice_Section_T_Continue,
		role4_Voice_Section_T_Start,
	}

	public enum PlayerSound_Jump
	{
		role1_Voice_Action_Jump = 266 + 0,
		role2_Voice_Action_Jump,
		role3_Voice_Action_Jump,
		role4_Voice_Action_Jump,
	}

    /// <summary>
    /// The values 1 to 12 overlap Boss's 1 to 14, so an int by itself cannot be mapped back without
    /// knowing which enum it came from.
    /// </summary>
    public enum Model
    {
        UI_Common = 1 + 0,
        UI_Renew,
        UI_ChangeCloth,
        Jiesuan,
        Boss,
        PVE_Forever,
        PVE_Chanllenge,
        PVP_Item,
        PVP_Speed,
        PVP_Dating,
        Guide,
        Story,
    }

    /// <summary>
    /// Every member is set explicitly, so reordering them changes no value. 220 is unused here, and
    /// 221 belongs to PVE.Sound_Impact_Cobweb.
    /// </summary>
    public enum CustomsPass_Common
    {
        Sound_Fly_Wing = 210 + 0,
        Sound_Get_Coin1 = 211 + 0,
        Sound_Get_Coin2 = 212 + 0,
        Sound_Get_Coin3 = 213 + 0,
        Sound_Get_Coin4 = 214 + 0,
        Sound_Get_Coin5 = 215 + 0,
        Sound_Get_Coin6 = 216 + 0,
        Sound_Get_Coin7 = 217 + 0,
        Sound_Get_Coin8 = 218 + 0,
        Sound_Get_CoinBag = 219 + 0,
        Sound_Impact_Elastic = 222 + 0,
        Sound_Impact_Ice = 223 + 0,
        Sound_Impact_Metal = 224 + 0,
        Sound_Impact_Stone = 225 + 0,
        Sound_Impact_Wood = 226 + 0,
    }

    public enum CustomsPass_Item
    {
        Sound_Magnet_Continue = 198 + 0,
        Sound_Speedup_Continue = 201 + 0,
    }

	public enum PlayerSound_Relax
	{
		role1_Voice_Action_Free = 301 + 0,
		role2_Voice_Action_Free,
		role3_Voice_Action_Free,
		role4_Voice_Action_Free,
	}

	/// <summary>
	/// The range is split: 192 to 195, then 389 and 390, which follow NewRecord's 385 to 388.
	/// </summary>
	public enum UI_ChangeCloth
	{
		Voice_PetShow1 = 192 + 0,
		Voice_PetShow2,
		Voice_PetShow3,
		Voice_PetShow4,
		Voice_PetShow5 = 389 + 0,
		Voice_PetShow6,
	}

	/// <summary>
	/// Each role has four members, so role2_Voice_DressShow1 is 309 and role4_Voice_DressUp is 320.
	/// </summary>
	public enum PlayerSound_ChangeCloth
	{
		role1_Voice_DressShow1 = 305 + 0,
		role1_Voice_DressShow2,
		role1_Voice_DressShow3,
		role1_Voice_DressUp,
		role2_Voice_DressShow1,
		role2_Voice_DressShow2,
		role2_Voice_DressShow3,
		role2_Voice_DressUp,
		role3_Voice_DressShow1,
		role3_Voice_DressShow2,
		role3_Voice_DressShow3,
		role3_Voice_DressUp,
		role4_Voice_DressShow1,
		role4_Voice_DressShow2,
		role4_Voice_DressShow3,
		role4_Voice_DressUp,
	}

	public enum PlayerSound_Intro
	{
		role1_Voice_Action_Intro = 321 + 0,
		role2_Voice_Action_Intro,
		role3_Voice_Action_Intro,
		role4_Voice_Action_Intro,
	}

	/// <summary>
	/// Wins for roles 1 to 4 take 326 to 329, then losses take 330 to 333. This orders by outcome
	/// first, unlike the per-role blocks elsewhere.
	/// </summary>
	public enum Pvp_win
	{
		role1_Voice_PVP_Win = 326 + 0,
		role2_Voice_PVP_Win,
		role3_Voice_PVP_Win,
		role4_Voice_PVP_Win,
		role1_Voice_PVP_Lose,
		role2_Voice_PVP_Lose,
		role3_Voice_PVP_Lose,
		role4_Voice_PVP_Lose,
	}

	/// <summary>
	/// Sound_Hall_StartGame is set to 155, so 154 is skipped and Sound_Hall_Ticktock becomes 156.
	/// </summary>
	public enum PVP_Dating
	{
		Music_Hall = 153 + 0,
		Sound_Hall_StartGame = 155 + 0,
		Sound_Hall_Ticktock,
	}

	/// <summary>
	/// Cobweb voices fill 16 to 23, two per role. The enum then jumps to 221 and to 227 through
	/// 232.
	/// </summary>
	public enum PVE
	{
		Sound_Item_GetBuff = 15 + 0,
		role1_Voice_QTE_Cobweb_Impact = 16 + 0,
		role1_Voice_QTE_Cobweb_Success,
		role2_Voice_QTE_Cobweb_Impact,
		role2_Voice_QTE_Cobweb_Success,
		role3_Voice_QTE_Cobweb_Impact,
		role3_Voice_QTE_Cobweb_Success,
		role4_Voice_QTE_Cobweb_Impact,
		role4_Voice_QTE_Cobweb_Success,
		Sound_Impact_Cobweb = 221 + 0,
		Sound_Revive = 227 + 0,
		Sound_Role_Burn,
		Sound_Role_Faint,
		Sound_Role_Fall,
		Sound_Role_Flat,
		Sound_Role_Frozen,
	}

	public enum PVE_BambooCopter
	{
		Sound_Fly_Copter = 209 + 0,
	}

	public enum PVE_Speed_SavePower
	{
		Sound_Power_Full = 151 + 0,
		Sound_Power_Use,
	}

	/// <summary>
	/// Each role block spans 21 values, and its explicit Fog value skips one number: role1 covers
	/// 67 to 87 without 72, role2 88 to 108 without 93, role3 109 to 129 without 114, and role4 130
	/// to 150 without 135.
	/// </summary>
	public enum PVP_Item_Music
	{
		role1_Voice_PVP_Bomb_Effect = 67 + 0,
		role1_Voice_PVP_Bomb_Get,
		role1_Voice_PVP_Bomb_Use,
		role1_Voice_PVP_Clover_Effect,
		role1_Voice_PVP_Clover_Use,
		role1_Voice_PVP_Fog_Use = 73 + 0,
		role1_Voice_PVP_Getitem,
		role1_Voice_PVP_Guard_Effect,
		role1_Voice_PVP_Guard_Use,
		role1_Voice_PVP_Magnet_Use,

		role1_Voice_PVP_Shield_Effect,
		role1_Voice_PVP_Shield_Use,
		role1_Voice_PVP_Snow_Effect,
		role1_Voice_PVP_Snow_Effect2,
		role1_Voice_PVP_Snow_Use,
		role1_Voice_PVP_Speedup_Use,
		role1_Voice_PVP_UFO_Effect,
		role1_Voice_PVP_UFO_Use,
		role1_Voice_PVP_Wine_Effect,
		role1_Voice_PVP_Wine_Use,

		role2_Voice_PVP_Bomb_Effect,
		role2_Voice_PVP_Bomb_Get,
		role2_Voice_PVP_Bomb_Use,
		role2_Voice_PVP_Clover_Effect,
		role2_Voice_PVP_Clover_Use,
		role2_Voice_PVP_Fog_Use = 94 + 0,
		role2_Voice_PVP_Getitem,
		role2_Voice_PVP_Guard_Effect,
		role2_Voice_PVP_Guard_Use,
		role2_Voice_PVP_Magnet_Use,

		role2_Voice_PVP_Shield_Effect,
		role2_Voice_PVP_Shield_Use,
		role2_Voice_PVP_Snow_Effect,
		role2_Voice_PVP_Snow_Effect2,
		role2_Voice_PVP_Snow_Use,
		role2_Voice_PVP_Speedup_Use,
		role2_Voice_PVP_UFO_Effect,
		role2_Voice_PVP_UFO_Use,
		role2_Voice_PVP_Wine_Effect,
		role2_Voice_PVP_Wine_Use,

		role3_Voice_PVP_Bomb_Effect,
		role3_Voice_PVP_Bomb_Get,
		role3_Voice_PVP_Bomb_Use,
		role3_Voice_PVP_Clover_Effect,
		role3_Voice_PVP_Clover_Use,
		role3_Voice_PVP_Fog_Use = 115 + 0,
		role3_Voice_PVP_Getitem,
		role3_Voice_PVP_Guard_Effect,
		role3_Voice_PVP_Guard_Use,
		role3_Voice_PVP_Magnet_Use,

		role3_Voice_PVP_Shield_Effect,
		role3_Voice_PVP_Shield_Use,
		role3_Voice_PVP_Snow_Effect,
		role3_Voice_PVP_Snow_Effect2,
		role3_Voice_PVP_Snow_Use,
		role3_Voice_PVP_Speedup_Use,
		role3_Voice_PVP_UFO_Effect,
		role3_Voice_PVP_UFO_Use,
		role3_Voice_PVP_Wine_Effect,
		role3_Voice_PVP_Wine_Use,

		role4_Voice_PVP_Bomb_Effect,
		role4_Voice_PVP_Bomb_Get,
		role4_Voice_PVP_Bomb_Use,
		role4_Voice_PVP_Clover_Effect,
		role4_Voice_PVP_Clover_Use,
		role4_Voice_PVP_Fog_Use = 136 + 0,
		role4_Voice_PVP_Getitem,
		role4_Voice_PVP_Guard_Effect,
		role4_Voice_PVP_Guard_Use,
		role4_Voice_PVP_Magnet_Use,

		role4_Voice_PVP_Shield_Effect,
		role4_Voice_PVP_Shield_Use,
		role4_Voice_PVP_Snow_Effect,
		role4_Voice_PVP_Snow_Effect2,
		role4_Voice_PVP_Snow_Use,
		role4_Voice_PVP_Speedup_Use,
		role4_Voice_PVP_UFO_Effect,
		role4_Voice_PVP_UFO_Use,
		role4_Voice_PVP_Wine_Effect,
		role4_Voice_PVP_Wine_Use,
	}

	public enum Pet_Show
	{
		Voice_RiderShow1 = 379 + 0,
		Voice_RiderShow2,
		Voice_RiderShow3,
		Voice_RiderShow4,
		Voice_RiderShow5,
		Voice_RiderShow6,
	}

	/// <summary>
	/// Each role has five members. Role n's Car value is 359 + 5(n-1), so role3_Voice_Renew_Car is
	/// 369.
	/// </summary>
	public enum UIRenew
	{
		role1_Voice_Renew_Car = 359 + 0,
		role1_Voice_Renew_Dress,
		role1_Voice_Renew_Pet,
		role1_Voice_Renew_Role,
		role1_Voice_Renew_Success,
		role2_Voice_Renew_Car,
		role2_Voice_Renew_Dress,
		role2_Voice_Renew_Pet,
		role2_Voice_Renew_Role,
		role2_Voice_Renew_Success,
		role3_Voice_Renew_Car,
		role3_Voice_Renew_Dress,
		role3_Voice_Renew_Pet,
		role3_Voice_Renew_Role,
		role3_Voice_Renew_Success,
		role4_Voice_Renew_Car,
		role4_Voice_Renew_Dress,
		role4_Voice_Renew_Pet,
		role4_Voice_Renew_Role,
		role4_Voice_Renew_Success,
	}

	public enum CustomsPass_obstacle
	{
		Sound_Train = 233 + 0,
	}

	/// <summary>
	/// The six values 24 to 29 name each unordered pair of roles 1 to 4 once, with the lower number
	/// first.
	/// </summary>
	public enum PVE_Chanllenge
	{
		Voice_Versus_1_2 = 24 + 0,
		Voice_Versus_1_3,
		Voice_Versus_1_4,
		Voice_Versus_2_3,
		Voice_Versus_2_4,
		Voice_Versus_3_4,
	}

	/// <summary>
	/// Two values per role, 342 to 349, so role3_Voice_challenge_Provoke is 346.
	/// </summary>
	public enum PVE_Chanllenge_Attach
	{
		role1_Voice_challenge_Provoke = 342 + 0,
		role1_Voice_challenge_Pursuit,
		role2_Voice_challenge_Provoke,
		role2_Voice_challenge_Pursuit,
		role3_Voice_challenge_Provoke,
		role3_Voice_challenge_Pursuit,
		role4_Voice_challenge_Provoke,
		role4_Voice_challenge_Pursuit,
	}

	/// <summary>
	/// Laid out like Pvp_win: wins are 334 to 337 and losses are 338 to 341.
	/// </summary>
	public enum PVE_Chanllenge_win
	{
		role1_Voice_challenge_Win = 334 + 0,
		role2_Voice_challenge_Win,
		role3_Voice_challenge_Win,
		role4_Voice_challenge_Win,
		role1_Voice_challenge_Lose,
		role2_Voice_challenge_Lose,
		role3_Voice_challenge_Lose,
		role4_Voice_challenge_Lose,
	}

    /// <summary>
    /// Members run from 350 to 358, ending just below UIRenew's 359.
    /// </summary>
    public enum Story
	{
		Music_Story = 350 + 0,
		Sound_Speech_Bubble,
		Sound_Story_Alarm,
		Sound_Story_Cheers,
		Sound_Story_Explode,
		Sound_Story_Laugh,
		Sound_Story_Noisy,
		Sound_Story_Space,
		Sound_Story_Thunder,
	}
}

/// <summary>
/// One JSON row. Its public parameterless constructor and settable properties are what LitJson's
/// JsonMapper needs to create and fill objects by key name.
/// </summary>
public class SoundModel
{
    public SoundModel() { }
    public int ID { get; set; }
    public string Name { get; set; }
    public string DES { get; set; }
    /// <summary>
    /// A list of ints whose property shares the name of the SoundGroup class. The type here is
    /// List&lt;int&gt;, not a list of SoundGroup objects.
    /// </summary>
    public List<int> SoundGroup { get; set; }
}

public class SoundGroup
{
    public SoundGroup() { }
    public int ID { get; set; }
    public string Name { get; set; }
    public string DES { get; set; }
    public List<int> SoundID { get; set; }
}

public class SoundTable
{
    public SoundTable() { }
    public int ID { get; set; }
    public string Path { get; set; }
    public string File { get; set; }
}

/// <summary>
/// Holds the three loaded tables as public, replaceable lists. Any caller can reassign or change
/// them, and every other user of Instance sees the change.
/// </summary>
public class ReadSoundFormJson
{
    public List<SoundModel> mSoundModelList = new List<SoundModel>();
    public List<SoundGroup> mSoundGroupList = new List<SoundGroup>();
    public List<SoundTable> mSoundTableList = new List<SoundTable>();
    /// <summary>
    /// The field initializers run first, but each empty list is replaced here by whatever
    /// ReadFromJSonFile returns, so a null return leaves that field null.
    /// </summary>
    public ReadSoundFormJson()
    {
        mSoundModelList = LitJsonTable.ReadFromJSonFile<SoundModel>("Json/SoundModular");
        mSoundGroupList = LitJsonTable.ReadFromJSonFile<SoundGroup>("Json/SoundGroup");
        mSoundTableList = LitJsonTable.ReadFromJSonFile<SoundTable>("Json/Sound");
    }
    /// <summary>
    /// The static initializer runs during type initialization, so the JSON is read once before
    /// Instance first returns. If the constructor throws, the type fails to initialize and later
    /// accesses throw again. The public constructor still lets other code build separate copies,
    /// and each copy rereads all three files.
    /// </summary>
    private static ReadSoundFormJson sInstance = new ReadSoundFormJson();
    public static ReadSoundFormJson Instance
    {
        get
        {
            // The field is private and is assigned only by its initializer and by this branch,
            // which builds a new instance if the field is null.
            if (sInstance == null)
            {
                sInstance = new ReadSoundFormJson();
            }
            return sInstance;
        }
    }
}
