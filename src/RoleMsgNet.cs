/*
 * Fetches a player's profile over the socket and shows it either in the lobby header or in the
 * profile panel. RoleMsgNet.GetInfoList records the requested ID and a self flag, then sends the
 * request. The registered callback GetInfoCB copies the reply's fields into a RoleMsg, taking the
 * ID from the stored mSendID rather than from the reply, so each reply is matched to the latest
 * request. RoleMsgRootNode caches its child transforms in Awake. IniMsgPage then fills the labels,
 * toggles the buttons for self versus others, looks up skill text in the game tables, and rebuilds
 * the role, pet and ride models. RoleScroll spins the shown model on drag, and RunnerObject only
 * carries a type and a group index.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using MyNet;

/// <summary>
/// Holds no Unity object and is reached only through Instance; the two server routes it uses are
/// wired once, when the constructor runs.
/// </summary>
public class RoleMsgNet  {

    /// <summary>
    /// Set by GetInfoList and read by GetInfoCB, so only the flag of the most recent request is
    /// kept.
    /// </summary>
    private bool mIsSelf;
    /// <summary>
    /// Read back by GetInfoCB as the profile ID and by RoleMsgButton when opening a chat.
    /// </summary>
    public int mSendID;
    public string mName;

    private string mChangeSign;
    //需要用到的协议
    //1，gamelogic.information.getUserInfo  //获取个人信息
    //2，gamelogic.information.changeSignature   //修改签名

	private static RoleMsgNet sInstance = null;
	/// <summary>
	/// Lazily created. Callbacks for both routes are registered only when Instance is first
	/// touched, so a reply that arrives before any access has no handler here.
	/// </summary>
	public static RoleMsgNet Instance
	{
		get
		{
            if (sInstance == null)
            {
                sInstance = new RoleMsgNet();
            }
			return sInstance;
		}
	}

    /// <summary>
    /// Private, so handler registration happens exactly once, through Instance.
    /// </summary>
    private  RoleMsgNet(){
		MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.information.getUserInfo", GetInfoCB);
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.information.changeSignature", ChangeSignCB);
    }


    /// <summary>
    /// Cleared when a profile reply carries result 1, and set whenever the profile panel is opened
    /// from a reply.
    /// </summary>
    public bool IsFindFriend;
	/// <summary>
	/// Shows the loading overlay before sending. GetInfoCB hides the overlay again.
	/// </summary>
	public void GetInfoList(int id,bool isSelf = false)
	{

		mIsSelf = isSelf;
        mSendID = id;



		JSONObject obj = new JSONObject ();
		obj.AddField ("player_id", id);
        UIMgr.Instance.ShowNetLoading();
		MyNet.SocketClient.Instance.RequestAsyn ("gamelogic.information.getUserInfo", obj);
	}

    /// <summary>
    /// Any reply that has a result field is treated as carrying no profile and returns early. Only
    /// result 1 also clears IsFindFriend and hides the loading overlay.
    /// </summary>
    public void GetInfoCB(int cmd,JSONNode j)
    {
        if (j.HasField("result"))
        {
            if (j.GetField("result").n == 1)
            {
                IsFindFriend = false;
                UIMgr.Instance.HideNetLoading();
            }
            return;
        }

        // Fields missing from the reply keep RoleMsg's defaults: role_id 2, pet, ride and outfit
        // IDs -1, numbers 0 and strings null.
        RoleMsg role = new RoleMsg();

        if (j.HasField("nick_name"))
        {
            role.RoleName = j.GetField("nick_name").str;
            mName = j.GetField("nick_name").str;

        }
        role.ID = mSendID.ToString();


        if (j.HasField("avatar_id"))
        {
            role.RoleavatarId = (int)j.GetField("avatar_id").n;
        }

        if (j.HasField("signature"))
        {
            role.SignLabel = j.GetField("signature").str;
        }

        if (j.HasField("i_accept_num"))
        {        
            // Numbers become text by concatenation with an empty string, e.g. 1500 becomes "1500".
            role.CharmValue = j.GetField("i_accept_num").n + "";
        }
        if (j.HasField("credit"))
        {
            role.DouDouValue = j.GetField("credit").n + "";
        }
        if (j.HasField("max_score"))
        {
            role.TopScoreValue = j.GetField("max_score").n + "";
        }

        if (j.HasField("i_accept_rank"))
        {
            role.CharmRanking =(int) j.GetField("i_accept_rank").n;
        }

        if (j.HasField("title_id"))
        {
            role.CrownId =(int) j.GetField("title_id").n;
        }

        if (j.HasField("score_rank"))
        {
            role.TopScoreRanking = (int)j.GetField("score_rank").n;
        }

        if (j.HasField("challenge_rate"))
        {      
            // Rates are shown as the raw number plus a percent sign, e.g. 12.5 becomes "12.5%".
            role.ChanllengeMatch = (float)j.GetField("challenge_rate").n  +"%";
        }
        if (j.HasField("item_rate"))
        {
            role.ItemMatch = (float)j.GetField("item_rate").n + "%";
        }
        if (j.HasField("race_rate"))
        {
            role.SpeedMatch = (float)j.GetField("race_rate").n + "%";
        }
        if (j.HasField("role_level"))
        {
            role.RoleLevel = (int)j.GetField("role_level").n;
        }
        if (j.HasField("level"))
        {
            role.Level = (int)j.GetField("level").n;
        }
        if (j.HasField("vip"))
        {
            role.Vip = (int)j.GetField("vip").n;
        }
        if (j.HasField("exp"))
        {
            role.Exprience = (int)j.GetField("exp").n;
        }


        if (j.HasField("cur_role_id"))
        {
            role.role_id = (int)j.GetField("cur_role_id").n;
        }
        if (j.HasField("cur_head_id"))
        {
            role.head_id =(int) j.GetField("cur_head_id").n;
        }
        if (j.HasField("cur_body_id"))
        {
            role.body_id = (int)j.GetField("cur_body_id").n;
        }
        if (j.HasField("cur_leg_id"))
        {
            role.leg_id = (int)j.GetField("cur_leg_id").n;
        }
        if (j.HasField("cur_pet_index_id"))
        {
            // The server sends table indices, and the offset turns them into zero-based IDs: 30003
            // gives pet 2. When the field is absent the value stays -1, which AddModel treats as
            // no pet.
            role.pet_id = (int)j.GetField("cur_pet_index_id").n - 30001;
        }
        if (j.HasField("cur_ride_index_id"))
        {
            // Same offset scheme as pets: 20001 gives ride 0, and -1 means no ride.
            role.Ride_id = (int)j.GetField("cur_ride_index_id").n - 20001;
        }

        if (j.HasField("challenge_num"))
        {
            role.ChanllengeCount = (int)j.GetField("challenge_num").n;
        }
        if (j.HasField("item_num"))
        {
            role.ItemCount = (int)j.GetField("item_num").n;
        }
        if (j.HasField("item_rate"))
        {
            // item_rate is read a second time as a float. IniMsgPage multiplies this copy by 100
            // for the win-rate label, while ItemMatch keeps the raw text form.
            role.ItemRate = j.GetField("item_rate").f;
        }
        if (j.HasField("race_num"))
        {
            role.RaceCount = (int)j.GetField("race_num").n;
        }
        if (j.HasField("praise"))
        {
            // The like is marked as already given only when praise is exactly 1.
            if (j.GetField("praise").n == 1)
            {
                role.WhetherDianZan = true;
            }
        }
        


        // A missing nick_name leaves RoleName null, which is not equal to string.Empty, so this
        // block still runs. Only an empty name skips it.
        if (role.RoleName != string.Empty)
        {
            if (mIsSelf)
            {
                // These reads are not guarded by HasField, so a reply for the player's own profile
                // must carry cur_role_id, level and exp.
                PlayerMessage.Instance.mRole_id = (int)j.GetField("cur_role_id").n;
                Role.curRoleID = PlayerMessage.Instance.mRole_id;    // the wardrobe's carousel starts at it
                PlayerClothData.RoleId = Role.curRoleID;              // and its Return restores it
                PlayerMessage.Instance.mCur_lv = (int)j.GetField("level").n;
                PlayerMessage.Instance.mCur_exp = (int)j.GetField("exp").n;
            }
            // On the lobby's first view, the reply fills the lobby header under the local user's
            // own name. The flag is cleared only by a self reply, so replies about other players
            // keep landing here until then.
            if (DaTingRootNode.Instance.FirstDaT)
            {
                role.RoleName = MainPlayerController.Instance.m_strUserName;
                if (mIsSelf)
                    DaTingRootNode.Instance.FirstDaT = false;
                UnityEngine.Debug.Log("大厅个人信息");
                DaTingRootNode.Instance.SetUserInfo(role, mIsSelf);
            // When IsJieSuanToRoleXinxi is set, the reply also opens the profile panel, and the
            // flag is reset so this happens once.
            if (DaTingRootNode.Instance.IsJieSuanToRoleXinxi)
            {
                IsFindFriend = true;
                DaTingUIItem daTingUI = new DaTingUIItem();
                Helper.HideDaTingXinShouEffect(true);
                UIMgr.Instance.ShowUI(UIMgr.UIType.RoleMsg, UIMgr.ActionType.ScaleInBack);
                RoleMsgRootNode.Instance.IniMsgPage(role, mIsSelf);

                DaTingRootNode.Instance.IsJieSuanToRoleXinxi = false;
            }
            }
            else
            {
                // Outside the first lobby view, every reply with a name opens the profile panel,
                // filled by IniMsgPage.
                IsFindFriend = true;
                DaTingUIItem daTingUI = new DaTingUIItem();
                Helper.HideDaTingXinShouEffect(true);
                UIMgr.Instance.ShowUI(UIMgr.UIType.RoleMsg, UIMgr.ActionType.ScaleInBack);
                RoleMsgRootNode.Instance.IniMsgPage(role, mIsSelf);

            }
        }

        // the room's kick page (TiChuRoom, shown before this request) names the kicker; was Friends: hid every card opened there
        if(UIMgr.Instance.panels[(int)UIMgr.UIType.TiChuRoom]!=null&& UIMgr.Instance.panels[(int)UIMgr.UIType.RoleMsg]!=null)
            {

               UIMgr.Instance.panels[(int)UIMgr.UIType.TiChuRoom].transform.FindChild("TiChuFangJian/TiChuLabel/PlayerLabel/Label").GetComponent<UILabel>().text = mName;
               UIMgr.Instance.panels[(int)UIMgr.UIType.RoleMsg].SetActive(false);
            }
         
        // Reached by every reply without a result field, whichever branch ran.
        UIMgr.Instance.HideNetLoading();
    }

    /// <summary>
    /// Unlike GetInfoList this does not show the loading overlay, though ChangeSignCB hides it.
    /// </summary>
    public void ChangeSign(string sign)
    {
        mChangeSign = sign;

        JSONObject obj = new JSONObject();
        obj.AddField("signature", sign);

        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.information.changeSignature", obj);
       

    }

    /// <summary>
    /// Result 0 closes the signature editor and result 2 shows a one-button notice. Any other
    /// result, or no result at all, only hides the loading overlay and leaves the editor open.
    /// </summary>
    public void ChangeSignCB(int cmd, JSONNode j)
    {
        if (j.HasField("result"))
	    {
          int result =(int) j.GetField("result").n;
          if (result == 0)
          {
              RoleMsgRootNode.Instance.HideSignPage();
          }
          else if (result == 2)
          {
              string msg = "每天只能更改一次签名！";
              NoticeWindowsController.Instance.ShowNotice(msg, null, WindowsType.one_button);
          }
	    }        

        UIMgr.Instance.HideNetLoading();
    }




}


/// <summary>
/// Plain data carrier that GetInfoCB fills from the server and IniMsgPage and AddModel consume. The
/// talent and attribute fields are not sent by the server; IniMsgPage fills them from the tables.
/// </summary>
public class RoleMsg
{
	public string RoleName;
	public string
		ID;
	public int
		RoleavatarId;
	public string
		SignLabel;

	public string
		CharmValue;
	

	public string
		TopScoreValue;
	

	public string
		DouDouValue;
	

	public int
		TopScoreRanking;
	

	public int
		CharmRanking;
	

	public int
		DouDouRanking;
	

	public int
		CrownId;
	

	public string
		ChanllengeMatch;
	

	public string
		ItemMatch;
	

	public string
		SpeedMatch;
	

	public int
		Level;
	

	public int
		RoleLevel;
	

	public int
		Vip;
	

	public int
		Exprience;
	

	public int
		ChanllengeCount;
	

	public int
		RaceCount;
	

	public int
		ItemCount;
	

	public float
		ItemRate;
	

	/// <summary>
	/// Filled by IniMsgPage from PassiveSkillTables. It stays null when the role has no talent, so
	/// the label then shows only its prefix.
	/// </summary>
	public string
		TianFuText;
	
	public float

		TianFuValue;
	public string
		ShuXingTextOne;
	
	public float

		ShuXingValueOne;
	public string
		ShuXingTextTwo;
	
	public float

		ShuXingValueTwo;

	/// <summary>
	/// Zero means the attribute value is shown as is. Any other value means it is multiplied by 100
	/// and shown with a percent sign.
	/// </summary>
	public float
		ShuXingIsPercentage;

	public bool
		WhetherDianZan;

	/// <summary>
	/// 角色id。
	/// </summary>
	public int
		role_id = 2;

	/// <summary>
	/// -1 means none. AddModel only builds a pet or ride when the ID is 0 or above.
	/// </summary>
	public int
		pet_id = -1;
	public int
		Ride_id = -1;

	public int
		head_id = -1;
	public int
		body_id = -1;
	public int
		leg_id = -1;

}

/// <summary>
/// Drives the profile panel. Instance is assigned in Awake, so it stays null until the panel object
/// has awoken and is overwritten by any later instance.
/// </summary>
public class RoleMsgRootNode : MonoBehaviour {

    private static RoleMsgRootNode sInstance;

    private Transform mMakeFriendButton;
    private Transform mRemoveFriend;
    private Transform mSureToRemoveFriend;
    private Transform mShowSelfButton;
    private Transform mRoleNameLabel;
    /// <summary>
    /// Public so RoleMsgButton can parse the shown player ID from it.
    /// </summary>
    public Transform mIDLabel;
    private Transform mCharmValue;
    private Transform mWealthValue;
    private Transform mTopScoreValue;
    private Transform mCharmRankingLabel;
    private Transform mTopScoreRankingLabel;
    private Transform mCharmWeishangbang;
    private Transform mTopScoreWeishangbang;

    private Transform mZengSongButton;
    private Transform mDianZanButton;
    private Transform mXiaoZhiTiaoButton;


    private Transform mVip;
    public Transform mExp;
    public Transform mExpSliderLabel;

    public  GameObject mRole;
    public  GameObject mPet;
    public  GameObject mFly;
    public int CrownID;

    private Transform mPropertyCount;
    private Transform mPropertyRate;
    public int m_PlayerId;
    public  int m_PlayerAvatarId;
    public string m_PalyerName;
    private Transform mTianfuLabel;
    private Transform mShuXingLabelone;
    private Transform mShuXingLabeltwo;

    /// <summary>
    /// The shown player's ID, set in IniMsgPage for other players and used by the like, gift and
    /// note actions.
    /// </summary>
    public int dianzanid;

    /// <summary>
    /// Captured in Awake and restored at the start of AddModel, which undoes the ride scale, the
    /// 20-degree turn and any drag rotation from the previous profile.
    /// </summary>
    private Vector3 mRoleScale;
    private Quaternion mRoleRotation;

    /// <summary>
    /// Every lookup uses a fixed child path, so renaming a child in the prefab yields a null
    /// reference here or at first use. The remove-confirmation page is looked up on the parent, as
    /// a sibling of this panel.
    /// </summary>
    private void Awake()
    {
        mTianfuLabel = transform.FindChild("XinXi").transform.FindChild("TianFuLabel");
        mShuXingLabelone = transform.FindChild("XinXi").transform.FindChild("ShuXingLabelOne");
        mShuXingLabeltwo = transform.FindChild("XinXi").transform.FindChild("ShuXingLabelTwo");

        mRemoveFriend = transform.FindChild("RemoveFriend");
        mSureToRemoveFriend = transform.parent.FindChild("SureToRemoveFriend");
        mMakeFriendButton = transform.FindChild("MakeFriendButton");
        mShowSelfButton = transform.FindChild("ShowSelfButton");
        mRoleNameLabel = transform.FindChild("RoleNameLabel");
        mIDLabel = transform.FindChild("IDLabel");

        mCharmWeishangbang = transform.FindChild("MeiLiZhi").transform.FindChild("WeiShangBangSprite");
        mTopScoreWeishangbang = transform.FindChild("ZuiGaoFen").transform.FindChild("WeiShangBangSprite");
        mZengSongButton = transform.FindChild("ZengSongButton");
        mDianZanButton = transform.FindChild("DianZanButton");
        mXiaoZhiTiaoButton = transform.FindChild("XiaoZhiTiaoButton");

        mCharmValue = transform.FindChild("MeiLiZhi").transform.FindChild("Label");
        mTopScoreValue = transform.FindChild("ZuiGaoFen").transform.FindChild("Label");

        mCharmRankingLabel = transform.FindChild("MeiLiZhi").transform.FindChild("MingCiSprite").transform.FindChild("PaiMingLabel");
        mWealthValue = transform.FindChild("CaiFuZhi").transform.FindChild("Label");
        mTopScoreRankingLabel = transform.FindChild("ZuiGaoFen").transform.FindChild("MingCiSprite").transform.FindChild("PaiMingLabel");
        mVip = transform.FindChild("Vip");
        mRole = transform.FindChild("RoleModel").gameObject;
        mRoleScale = mRole.transform.localScale;
        mRoleRotation = mRole.transform.localRotation;
        mPet = transform.FindChild("PetModel").gameObject;
        mFly = transform.FindChild("FlyModel").gameObject;
        mExp = transform.FindChild("exp");
        mExpSliderLabel = mExp.FindChild("Thumb").FindChild("Label");

        mPropertyCount = transform.FindChild("DoJuSai").FindChild("ChangCiSprite").FindChild("ChangCiLabel");
        mPropertyRate = transform.FindChild("DoJuSai").FindChild("ShengLvSprite").FindChild("ShengLvLabel");

        sInstance = this;
    }

    private void OnEnable()
    {
        // The 0.1 shift adds up, so after three enables x has moved by 0.3 from where it started.
        Vector3 oriPos = transform.localPosition;
        transform.localPosition = new Vector3(oriPos.x + 0.1f, oriPos.y, oriPos.z);
        
    }

    private void OnDisable()
    {
        // Lets the lobby restore its pet whenever the panel is hidden, if the lobby controller
        // exists.
        if(DaTingUIController.Instance!=null)
        DaTingUIController.Instance.SetPet();
    }

    /// <summary>
    /// Button visibility depends on isSelf and on friend membership. The Level clamp must come
    /// before the experience lookup that indexes mEXPList by level.
    /// </summary>
    public void IniMsgPage(RoleMsg r,bool isSelf)
    {

        m_PlayerAvatarId =(int) r.RoleavatarId;
        m_PalyerName = r.RoleName;
        if (isSelf)
        {
            mShowSelfButton.gameObject.SetActive(true);
            mMakeFriendButton.gameObject.SetActive(false);
            mRemoveFriend.gameObject.SetActive(false);
            mZengSongButton.gameObject.SetActive(false);
            mDianZanButton.gameObject.SetActive(false);
            mXiaoZhiTiaoButton.gameObject.SetActive(false);
        }
        else
        {
            if (r.WhetherDianZan)
            {
                mDianZanButton.gameObject.SetActive(false);
            }
            else
            {
                mDianZanButton.gameObject.SetActive(true);
            }
            mZengSongButton.gameObject.SetActive(true);
            mXiaoZhiTiaoButton.gameObject.SetActive(true);

            bool iFindInFrindMsg = false;
            // r.ID holds the requested ID as text, set by GetInfoCB from mSendID, so the parse
            // matches the request.
            int intIdForFriendId = int.Parse(r.ID);
            dianzanid = intIdForFriendId;
            ReadFromXML();
            // The whole list is scanned without stopping early. Any matching FriendsId shows the
            // remove button instead of the add button.
            foreach (FriendsItem item in AdminTools.Instance.m_ListFriends)
            {
                if (item.FriendsId == intIdForFriendId)
                {
                    iFindInFrindMsg = true;

                }

            }
            if (iFindInFrindMsg)
            {
                mRemoveFriend.gameObject.SetActive(true);
                mMakeFriendButton.gameObject.SetActive(false);
            }
            else
            {
                mRemoveFriend.gameObject.SetActive(false);
                mMakeFriendButton.gameObject.SetActive(true);
            }
            mShowSelfButton.gameObject.SetActive(false);
        }
        
        mExp.gameObject.SetActive(true);



        // Skill1 of 0 means the role has no talent, which leaves TianFuText unset.
        int tianFuId = ALLGameTables.ReadAllTables.Instance.RoleTables[r.role_id].Skill1;
        if (tianFuId != 0)
        {
            r.TianFuText = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[tianFuId].DES;
            r.TianFuValue = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[tianFuId].Value;
        }
        // Kept local because RoleMsg has only one percentage flag, which the first attribute uses.
        float shuXingIsPercentageTwo = 0;
        // A RoleLevel of 0 or less skips both attribute lookups, leaving the attribute labels with
        // their prefix only.
        if (r.RoleLevel > 0)
        {
            int shuXingId1 = ALLGameTables.ReadAllTables.Instance.RoleLevelTables[r.RoleLevel].Skill2;
            if (shuXingId1 != 0)
            {
                r.ShuXingTextOne =(string) ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[shuXingId1].DES;
                r.ShuXingValueOne = (float)ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[shuXingId1].Value;
                r.ShuXingIsPercentage = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[shuXingId1].IsPercentage;
            }
            int shuXingId2 = ALLGameTables.ReadAllTables.Instance.RoleLevelTables[r.RoleLevel].Skill3;
            if (shuXingId2 != 0)
            {
                r.ShuXingTextTwo = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[shuXingId2].DES;
                r.ShuXingValueTwo = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[shuXingId2].Value;
                shuXingIsPercentageTwo = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[shuXingId2].IsPercentage;
            }
        }

        // Clamps to 1..60, e.g. 75 becomes 60 and 0 becomes 1. Exprience 300 against a table value
        // of 1200 then fills the slider to 0.25.
        if (r.Level > 60)
            r.Level = 60;
        if (r.Level < 1)
            r.Level = 1;

        mExp.GetComponent<UISlider>().value = (float)r.Exprience / (float)JsonReadClass.Instance.mEXPList[r.Level].Exp;
        
        mExpSliderLabel.GetComponent<UILabel>().text = "LV:" + r.Level.ToString();
		mRoleNameLabel.GetComponent<UILabel> ().text = r.RoleName;

		mIDLabel.GetComponent<UILabel> ().text = r.ID;


        mTianfuLabel.GetComponent<UILabel>().text = "天赋：" + r.TianFuText;
        // A value of 0.5 with the percentage flag set shows the text followed by "50%". A zero
        // value shows the text alone.
        if (r.ShuXingValueOne != 0)
        {
            if (r.ShuXingIsPercentage == 0)
            {
                mShuXingLabelone.GetComponent<UILabel>().text = "属性：" + r.ShuXingTextOne + r.ShuXingValueOne;
            }
            else
            {
                mShuXingLabelone.GetComponent<UILabel>().text = "属性：" + r.ShuXingTextOne + r.ShuXingValueOne * 100 + "%";
            }
        }
        else
        {
            mShuXingLabelone.GetComponent<UILabel>().text = "属性：" + r.ShuXingTextOne;
        }
        if (r.ShuXingValueTwo != 0)
        {
            if (shuXingIsPercentageTwo == 0)
            {
                // The second attribute label has no prefix, unlike the first.
                mShuXingLabeltwo.GetComponent<UILabel>().text = r.ShuXingTextTwo + r.ShuXingValueTwo;
            }
            else
            {
                mShuXingLabeltwo.GetComponent<UILabel>().text = r.ShuXingTextTwo + r.ShuXingValueTwo * 100 + "%";
            }
        }
        else
        {
            mShuXingLabeltwo.GetComponent<UILabel>().text = r.ShuXingTextTwo;
        }


        mCharmValue.GetComponent<UILabel>().text = r.CharmValue;
        mWealthValue.GetComponent<UILabel>().text = r.DouDouValue;
        mTopScoreValue.GetComponent<UILabel>().text = r.TopScoreValue;

        // Rank 0 or any rank of 2000 and above shows the unranked sprite and hides the rank
        // label's parent. Rank 1999 is still shown as a number.
        if (r.CharmRanking >= 2000 || r.CharmRanking == 0)
        {
            mCharmWeishangbang.gameObject.SetActive(true);
            mCharmRankingLabel.parent.gameObject.SetActive(false);
        }
        else
        {
            mCharmRankingLabel.GetComponent<UILabel>().text = (r.CharmRanking).ToString();
            mCharmWeishangbang.gameObject.SetActive(false);
            mCharmRankingLabel.parent.gameObject.SetActive(true);
        }
        if (r.TopScoreRanking >= 2000 || r.TopScoreRanking == 0)
        {
            mTopScoreWeishangbang.gameObject.SetActive(true);
            mTopScoreRankingLabel.parent.gameObject.SetActive(false);
        }
        else
        {
            mTopScoreRankingLabel.GetComponent<UILabel>().text = (r.TopScoreRanking).ToString();
            mTopScoreWeishangbang.gameObject.SetActive(false);
            mTopScoreRankingLabel.parent.gameObject.SetActive(true);
        }
        mVip.gameObject.SetActive(true);
        // VIP 0 hides the badge and 1 to 3 swap its sprite. Any other value leaves the badge
        // active with its current sprite.
        if (r.Vip == 0)
        {
            mVip.gameObject.SetActive(false);
        }
        else if (r.Vip == 1)
        {
            UIChildController.ButtonChangeSprite(mVip.gameObject, "JueSXX_vip_01");
        }
        else if (r.Vip == 2)
        {
            UIChildController.ButtonChangeSprite(mVip.gameObject, "JueSXX_vip_02");
        }
        else if (r.Vip == 3)
        {
            UIChildController.ButtonChangeSprite(mVip.gameObject, "JueSXX_vip_03");
        }


        mPropertyCount.GetComponent<UILabel>().text = r.ItemCount.ToString();
        // The cast truncates, so an ItemRate of 0.456 shows "45%".
        mPropertyRate.GetComponent<UILabel>().text = (int)(r.ItemRate * 100) + "%";
        AddModel(r);
    }

    public void ReadFromXML()
    {
        // Fills mFriendList in place through the ref parameter.
        CreateOrLogin.Instance.ReadFromXml(ref mFriendList);

    }


    public List<FriendsItem> mFriendList = new List<FriendsItem>();


    public void ShowSignPage()
    {
        transform.FindChild("ChangeSign").gameObject.SetActive(true);
    }
    /// <summary>
    /// 这是好友列表中，删除得页面里的东西
    /// </summary>
    public void ShowSureToRemoveFriend()
    {
        // Copies the name shown on the panel into the first child of the confirmation page's label
        // before showing it.
        mSureToRemoveFriend.FindChild("Label").GetChild(0).GetComponent<UILabel>().text = mRoleNameLabel.GetComponent<UILabel>().text;
          mSureToRemoveFriend.gameObject.SetActive(true);
    }

    public void HideSureToRemoveFriend()
    {
        if(mSureToRemoveFriend.gameObject.activeSelf)
            mSureToRemoveFriend.gameObject.SetActive(false);
    }
    /// <summary>
    /// FriendsController takes precedence. The ranking path runs only when it is absent, and the
    /// like button is hidden even if neither controller exists.
    /// </summary>
    public void CarryDianZanButton()//点赞
    {
        if (FriendsController.Instance != null)
            FriendsController.Instance.SendDianZanMsg(dianzanid);
        else if(RankingConnect.Instance != null)
        {
            RankingConnect.Instance.RoleMsgDianZan = true;   //如果在排行榜里面，将赞标志改为true。
            RankingConnect.Instance.SendDianZanMsgForRoleMsd(dianzanid); //将右侧得好友界面连接到这里的点赞按钮
        }
        mDianZanButton.gameObject.SetActive(false);
    }
    public void CarryZengSong()//赠送
    {
        PresentData.Instance.ChangeToPresent(dianzanid, m_PalyerName);
    }
    public void CarryXiaoZhiTiao()//发送小纸条
    {
        ChatData.Instance().ChangeToDialog(dianzanid, m_PalyerName, m_PlayerAvatarId);
    }

    private void OnDestroy()
    {
        // Clears the ranking's like flag that CarryDianZanButton may have set.
        if (RankingConnect.Instance != null)
            RankingConnect.Instance.RoleMsgDianZan = false;
    }
    public void HideSignPage()
    {
        transform.FindChild("ChangeSign").gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the first child under the role and pet holders is removed. The role model goes through
    /// Destroy, which takes effect after the current frame, so it still counts as a child during
    /// this call.
    /// </summary>
    public void AddModel(RoleMsg r)
    {
        mRole.transform.localScale = mRoleScale;
        mRole.transform.localRotation = mRoleRotation;
        if (mRole.transform.childCount >= 1)
        {
            Destroy(mRole.transform.GetChild(0).gameObject);
        }
        if (mPet.transform.childCount >= 1)
        {
            DestroyImmediate(mPet.transform.GetChild(0).gameObject);    // at once: Pet.GetPet below then makes the same pet anew
        }

        if (r.pet_id >= 0)
        {
            GameObject pet = Pet.GetPet(r.pet_id);
            pet.transform.parent = mPet.transform;
            // Subtracting from zero gives a local position of (60, -20, 0).
            pet.transform.localPosition = Vector3.zero - new Vector3(-60, 20, 0);
            pet.transform.localRotation = Quaternion.EulerAngles(0, 0, 0);
            pet.transform.localScale = new Vector3(200f, 200f, 200f);
        }

        GameObject model = ModelData.LoadModelByID(r);
        ExClass.AddChild(mRole, model);
        model.transform.localScale = new Vector3(200, 200, 200);
        // The quaternion (0, 1, 0, 0) is a 180-degree turn about Y, so the model faces the camera.
        model.transform.localRotation = new Quaternion(0, 1, 0, 0);
        // Ride 1 raises the model and shrinks the whole holder to 0.8. The switch below later
        // resets the position for rides 0 and 2.
        if (r.Ride_id == 1)
        {
            model.transform.localPosition = new Vector3(0, 120, 90);
            mRole.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
        }
        else
            model.transform.localPosition = new Vector3(0, 80, 0);
        string id = MainPlayerController.Instance.m_iUserId.ToString();

        // CrownId stays 0 when the reply has no title_id.
        Role.curModel.GongLoadCrown(model, r.CrownId);
        if (r.Ride_id >= 0)//宠物和坐骑相关
        {
            // For these rides the ride prefab only lends the mesh and materials of its second
            // child to the model's built-in board and is then destroyed. Rides 7 and 8 are
            // attached whole at the model's origin, with the built-in board hidden.
            if (r.Ride_id != 7 && r.Ride_id != 8)
            {
                GameObject r_ride = Ride.GetRide(r.Ride_id);
                r_ride.transform.parent = model.transform; 

                GameObject board = model.transform.FindChild("F_Skateboard01").gameObject;
                board.SetActive(true);
                SkinnedMeshRenderer boardRender = board.GetComponent<SkinnedMeshRenderer>();
                boardRender.sharedMesh = r_ride.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().sharedMesh;
                boardRender.sharedMaterials = r_ride.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().sharedMaterials;
                Destroy(r_ride);


                // Ride IDs not listed, such as 7 or above in this branch, keep the animator's
                // default state.
                switch (r.Ride_id)
                {
                    case 1:
                    case 3:
                    case 6:
                        model.GetComponent<Animator>().Play("DirveRun");
                        break;
                    case 4:
                    case 5:
                        model.GetComponent<Animator>().Play("MotoRun");
                        break;
                    case 0:
                    case 2:
                        model.GetComponent<Animator>().Play("RideRun");
                        model.transform.localPosition = new Vector3(0, 120, 0);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                GameObject r_Car = Ride.GetRide(r.Ride_id);
                r_Car.transform.parent = model.transform;
                r_Car.transform.localPosition = Vector3.zero;
                r_Car.transform.localRotation = Quaternion.Euler(Vector3.zero);
                r_Car.transform.localScale = new Vector3(1, 1, 1);


                Transform bodyCarTrans = model.transform.FindChild("F_Skateboard01");
                bodyCarTrans.gameObject.SetActive(false);
                model.GetComponent<Animator>().Play("DirveRun");
            }
            // Any ride turns the holder 20 degrees about Y. AddModel resets this turn on its next
            // call.
            mRole.transform.localRotation = Quaternion.Euler(new Vector3(0,20,0));
        }


    }


    public static RoleMsgRootNode Instance
    {
        get
        {
            return sInstance;
        }
    }

    public enum UIType
    {
        changeSign
    }
}

/// <summary>
/// Spins the profile panel's role model while it is dragged. It relies on RoleMsgRootNode.Instance
/// being set.
/// </summary>
public class RoleScroll : MonoBehaviour
{
    private Quaternion mScrollCurrent;
    void OnDrag(Vector2 delta)
    {
        Transform tran = RoleMsgRootNode.Instance.mRole.transform;
        mScrollCurrent = tran.localRotation;


        // A full 300-unit horizontal drag is one turn: delta.x 75 gives 90 degrees, applied as -90
        // about Y.
        float offset = delta.x / 300 * 360;

        tran.Rotate(0, -offset, 0);
    }
}

/// <summary>
/// Runs in edit mode as well. It only carries a type and a group index, with the enum values fixed
/// at 0 to 2.
/// </summary>
[ExecuteInEditMode]
public class RunnerObject : MonoBehaviour {

    public enum Type
    {
        Root = 0,
        Triger = 1,
        Group = 2,
    }
    public Type objectType;
    public int groupIndex;
}
