/*
 * Client-side message-box network layer. A single lazily created instance registers route handlers
 * in its constructor and sends requests for unread counts, for mail, challenge, charm and note
 * lists, and for reads, deletes, likes and attachment claims. It turns the JSON replies into
 * counters, data lists and calls on UI singletons. Requests go out through
 * SocketClient.RequestAsyn, and replies arrive asynchronously at the handler registered under the
 * same route name, besides the OnNewMail and OnAddTitles pushes. Before a delete or claim request,
 * the target grid, item or id is stored on MsgMana, and the reply handler then asks MsgMana to act
 * on it. Several requests show a network-loading indicator that the matching reply hides.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Reached through m_Instance, so the constructor and its handler registration run on first access.
/// </summary>
public class MessageNet
{
	/// <summary>
	/// Unread counters per category. ReceiveXinXiNum fills them, ReceiveReadMail decrements them,
	/// and they are pushed to MsgMana for display.
	/// </summary>
	public int m_EmailNum;
	public int m_TiaoZhanNum;
	public int m_MeiLiNum;
	public int m_XiaoZhiTiaoNum;
    /// <summary>
    /// Category of the latest SendReadMail call, used by ReceiveReadMail to pick which counter to
    /// decrement.
    /// </summary>
    private MESSAGE_TYPE m_pReadMailType;
	/// <summary>
	/// Set true once a mailNum reply carrying all four count fields has been applied.
	/// </summary>
	public bool isReceiveXinXiNum = false;
	public bool isReceiceEmail = false;
	public bool isReceiveTiaoZhan = false;
	public bool isReceiveMeiLi = false;
	public List<int> DeletePaperEmailIDs = new List<int> ();
    public bool RequireSuccess = false;
	/// <summary>
	/// Backing field for m_Instance; the getter creates the object when it is still null.
	/// </summary>
	private static MessageNet _instance = null;
	public static MessageNet m_Instance {
		get {
			if (_instance == null) {
				_instance = new MessageNet ();
			}
			return _instance;
		}
	}
    /// <summary>
    /// Set true by OnAddTitlesMail whenever Email_equidID matches one of its three handled ids.
    /// </summary>
    public bool GongYongRole = false;
    /// <summary>
    /// Read and possibly rewritten by OnAddTitlesMail. With the default -2, none of its branches
    /// run.
    /// </summary>
    public int Email_equidID=-2;
	/// <summary>
	/// Holds one entry per attachment, not per mail, rebuilt on each mail list reply.
	/// </summary>
	public List<EmailData> EmailList;
	public List<MeiLiData> MeiliList;
	/// <summary>
	/// Each route name is bound to its handler here, so creating an instance is what makes the
	/// replies below reachable.
	/// </summary>
	public MessageNet ()
	{
		MyNet.GameMsgHandler.Instance.AddCustomHandler ("gamelogic.message.mail", ReceiveEmail);
		MyNet.GameMsgHandler.Instance.AddCustomHandler ("gamelogic.message.challenge", ReceiveChallenge);
		MyNet.GameMsgHandler.Instance.AddCustomHandler ("gamelogic.message.charm", ReceiveMeiLi);
		MyNet.GameMsgHandler.Instance.AddCustomHandler ("gamelogic.message.chat", ReceiveXiaoZhiTiao);
		MyNet.GameMsgHandler.Instance.AddCustomHandler ("OnNewMail", ReceiveNewMail);
		MyNet.GameMsgHandler.Instance.AddCustomHandler ("gamelogic.message.delete", ReceiveDeleteEmail);
		MyNet.GameMsgHandler.Instance.AddCustomHandler ("gamelogic.message.getAttachment", ReceiveLingQuEmail);
		MyNet.GameMsgHandler.Instance.AddCustomHandler ("gamelogic.friend.praise", PraiseInfoCallback);
		MyNet.GameMsgHandler.Instance.AddCustomHandler ("gamelogic.message.mailNum", ReceiveXinXiNum);
		MyNet.GameMsgHandler.Instance.AddCustomHandler ("gamelogic.message.read", ReceiveReadMail);
        MyNet.GameMsgHandler.Instance.AddCustomHandler("OnAddTitles", OnAddTitlesMail);
		EmailList = new List<EmailData> ();
		MeiliList = new List<MeiLiData>();
	}
	/// <summary>
	/// Starts the session's message flow by asking for the unread counts. The loading indicator is
	/// skipped in single mode and is hidden by ReceiveXinXiNum.
	/// </summary>
	public void Init ()
	{
        if (!GameMessageMgr.Instance.mIsSingleModel)
        {
            UIMgr.Instance.ShowNetLoading();
        }
		MyNet.SocketClient.Instance.RequestAsyn ("gamelogic.message.mailNum", null);
	}
	/// <summary>
	/// Asks the server for one category's list. The reply comes back on the same route to
	/// ReceiveEmail, ReceiveChallenge, ReceiveMeiLi or ReceiveXiaoZhiTiao, and any other type sends
	/// nothing.
	/// </summary>
	public void SendMessageMSG (MESSAGE_TYPE _type)
	{
		switch (_type) {
		case MESSAGE_TYPE.EMAIL:
			MyNet.SocketClient.Instance.RequestAsyn ("gamelogic.message.mail", null);
			break;
		case MESSAGE_TYPE.CHALLENGE:
			MyNet.SocketClient.Instance.RequestAsyn ("gamelogic.message.challenge", null);
			break;
		case MESSAGE_TYPE.MEILI:
			MyNet.SocketClient.Instance.RequestAsyn ("gamelogic.message.charm", null);
			break;
		case MESSAGE_TYPE.XiaoZhiTiao:
			MyNet.SocketClient.Instance.RequestAsyn ("gamelogic.message.chat", null);
			break;
		}
	}
	void ReceiveXinXiNum (int cmd, JSONNode j)
	{
        UIMgr.Instance.HideNetLoading();
		// The counters change only when all four fields are present, so a partial reply leaves the
		// old values and the flag untouched. The loading indicator is hidden either way.
		if (j.HasField ("mail_num") &&
		    j.HasField ("challenge_num") &&
		    j.HasField ("charm_num") &&
		    j.HasField ("chat_num")) {

			m_EmailNum = (int)j.GetField ("mail_num").n;
			m_TiaoZhanNum = (int)j.GetField ("challenge_num").n;
			m_MeiLiNum = (int)j.GetField ("charm_num").n;
			m_XiaoZhiTiaoNum = (int)j.GetField ("chat_num").n;
			isReceiveXinXiNum = true;
            // Refreshes the lobby badge only if that controller currently exists.
            if (DaTingUIController.Instance)
            {
                DaTingUIController.Instance.FreshXinXiNum();
            }
		}
	}
	/// <summary>
	/// Reply to DianZan. A missing result leaves -1, which matches none of the cases and shows no
	/// tip. Results 0, 1 and 2 each show a tip, but only while MsgMana exists.
	/// </summary>
	void PraiseInfoCallback (int cmd, JSONNode j)
	{
        UIMgr.Instance.HideNetLoading();
		int result = -1;
		if (j.HasField ("result")) {
			result = (int)j.GetField ("result").n;
		}
		
		if (result == 1) {
            if (MsgMana.Instance)
            {
                NoticeWindowsController.Instance.ShowTips("已经点过赞了");
            }
		} else if (result == 0) {
            if (MsgMana.Instance)
            {
                NoticeWindowsController.Instance.ShowTips("点赞成功");
            }
		} else if (result == 2) {
            if (MsgMana.Instance)
            {
                NoticeWindowsController.Instance.ShowTips("今天的点赞次数结束");
            }
		}
	}
    //新的邮件
    void OnNewEmail(int cmd, JSONNode j)
    {
        ReceiveEmail(cmd, j);
    }
    //有人向我发起挑战
    void OnNewChallenge(int cmd, JSONNode j)
    {
        ReceiveChallenge(cmd, j);
    }
    //收到魅力
    void OnNewMeiLi(int cmd, JSONNode j)
    {
        ReceiveMeiLi(cmd, j);
    }
    //收到小纸条
    void OnNewXiaoZhiTiao(int cmd, JSONNode j)
    {
        bool m_IsNewPaper = false;
        // The note is stored and shown only when all seven fields are present.
        if (j.HasField("index_id") &&
            j.HasField("user_id") &&
            j.HasField("nick_name") &&
            j.HasField("avatar_id") &&
            j.HasField("content") &&
            j.HasField("send_time") &&
            j.HasField("send_time2"))  
        {
            JSONNode[] m_ttt = new JSONNode[] { j };
            SmallPaperFileCtrl.Instance.WriteFile(m_ttt);
            //加写数组
            SmallPaperFileCtrl.Instance.WriteFilePaperEmail(m_ttt);
            m_IsNewPaper = true;
        }
            // The unread note count rises for every push, even when the fields were incomplete and
            // nothing was stored.
            m_XiaoZhiTiaoNum++;
            if (MsgMana.Instance != null) {
                MsgMana.Instance.setXiaoZhiTiaoNum(m_XiaoZhiTiaoNum);
            }
        // Loads the note into the UI only when it was actually written.
        if (MsgMana.Instance && m_IsNewPaper)
        {
            MsgMana.Instance.LoadSmallPaperEmail(j);
        }
    }

	/// <summary>
	/// Only array replies are handled, and the old list is cleared first. Mails without an
	/// "attachment" field add nothing. A mail whose attachment is [[101,2],[205,1]] yields two
	/// EmailData that share the same header fields, with equipId/equipNum 101/2 and 205/1.
	/// </summary>
	void ReceiveEmail (int cmd, JSONNode j)
	{
		JSONNode _email = j ;
		if (_email != null && _email.type == typeof(JSONArray)) {
			_instance.EmailList.Clear ();
			JSONNode[] emailAry = _email.list.ToArray ();
			for (int i = 0; i < emailAry.Length; i++) {
				if (emailAry [i].HasField ("attachment")) {
					JSONNode[] fuJianAry = emailAry [i].GetField ("attachment").list.ToArray ();
					for (int j1 = 0; j1 < fuJianAry.Length; j1++) {
						EmailData eMailData = new EmailData ();
						// Each attachment is itself an array: element 0 is the equipment id and
						// element 1 is the count.
						JSONNode[] fuJian = fuJianAry [j1].list.ToArray ();
						eMailData.equipId = (int)fuJian [0].n;
						eMailData.equipNum = (int)fuJian [1].n;

						// The -2 and empty defaults stay local; when a field is missing the
						// EmailData keeps its own default of 0 or null.
						int index_id = -2;
						if (emailAry [i].HasField ("index_id")) {
							index_id = (int)emailAry [i].GetField ("index_id").n;
							eMailData.index_id = index_id;
						}

						int user_id = -2;
						if (emailAry [i].HasField ("user_id")) {
							user_id = (int)emailAry [i].GetField ("user_id").n;
							eMailData.user_id = user_id;
						}

						string nick_name = string.Empty;
						if (emailAry [i].HasField ("nick_name")) {
							nick_name = emailAry [i].GetField ("nick_name").str;
							eMailData.nick_name = nick_name;
						}

						int avatar_id = -2;
						if (emailAry [i].HasField ("avatar_id")) {
							avatar_id = (int)emailAry [i].GetField ("avatar_id").n;
							eMailData.avatar_id = avatar_id;
						}

						string content = string.Empty;
						if (emailAry [i].HasField ("content")) {
							content = emailAry [i].GetField ("content").str;
							eMailData.content = content;
						}

						string title = string.Empty;
						if (emailAry [i].HasField ("title")) {
							title = emailAry [i].GetField ("title").str;
							eMailData.title = title;
						}

						string send_time = string.Empty;
						if (emailAry [i].HasField ("send_time")) {
							send_time = emailAry [i].GetField ("send_time").str;
							eMailData.send_time = send_time;
						}

						int type = -2;
						if (emailAry [i].HasField ("type")) {
							type = (int)emailAry [i].GetField ("type").n;
							eMailData.type = type;
						}
						int help_id = -2;
						if (emailAry[i].HasField("help_id"))
						{
							help_id = (int)emailAry[i].GetField("help_id").n;
							eMailData.help_id = help_id;
						}
						int help_state = -2;
						if (emailAry[i].HasField("help_state"))
						{
							help_state = (int)emailAry[i].GetField("help_state").n;
							eMailData.help_state = help_state;
						}
						int new_flag = 0;
						
						if (emailAry [i].HasField ("new_flag")) {
							new_flag = (int)emailAry [i].GetField ("new_flag").n;
							eMailData.new_flag = new_flag;
						}
						_instance.EmailList.Add (eMailData);
					}
				}
			}
			// The badge shows m_EmailNum as it stands; it is not recounted from this list.
			if (MsgMana.Instance != null) {
				MsgMana.Instance.setEmailNum (m_EmailNum);
			}
			EmailGrid.m_Instance.SetItem ();
		}
	}
	/// <summary>
	/// Rebuilds the challenge grid from an array reply and recounts unread challenges as the
	/// entries with new_flag 1.
	/// </summary>
	void ReceiveChallenge (int cmd, JSONNode j)
	{
		JSONNode _email = j ;
		if (_email != null && _email.type == typeof(JSONArray)) {
			m_TiaoZhanNum = 0;
			JSONNode[] emailAry = _email.list.ToArray ();
			
			for (int i = 0; i < emailAry.Length; i++) {
                // Entries missing any of these nine fields are skipped entirely and do not count
                // toward m_TiaoZhanNum.
                if (emailAry[i].HasField ("index_id") &&
				    emailAry[i].HasField ("user_id") &&
				    emailAry[i].HasField ("nick_name") &&
				    emailAry[i].HasField ("avatar_id") &&
				    emailAry[i].HasField ("max_score") &&
				    emailAry[i].HasField ("send_time") &&
				    emailAry[i].HasField ("score_dis") &&
				    emailAry[i].HasField ("sub_type")&&
                    emailAry[i].HasField("vip")) {
					int index_id = (int)emailAry [i].GetField ("index_id").n;
					int user_id = (int)emailAry [i].GetField ("user_id").n;
					string nick_name = emailAry [i].GetField ("nick_name").str;
					int avatar_id = (int)emailAry [i].GetField ("avatar_id").n;
					int max_score = (int)emailAry [i].GetField ("max_score").n;
					string send_time = emailAry [i].GetField ("send_time").str;
					int score_dis = (int)emailAry [i].GetField ("score_dis").n;
					int sub_type = (int)emailAry [i].GetField ("sub_type").n;
                    int vip = (int)emailAry[i].GetField("vip").n;
					int new_flag = 0;                   
					if (emailAry[i].HasField ("new_flag")) {
						new_flag = (int)emailAry [i].GetField ("new_flag").n;
					}
					if (new_flag == 1) {
						m_TiaoZhanNum++;
					}
					// The rank is the position in the full reply array, so skipped entries still
					// leave gaps. For example, if entry 1 is skipped, the next shown entry gets
					// rank 2.
					int MingCi = i;
					if (MessageChallengeGrid.m_Instance != null) {
						MessageChallengeGrid.m_Instance.setItem (new_flag,vip,index_id,nick_name,avatar_id,max_score,send_time,sub_type,score_dis,MingCi); 
					}
				}
			}
			// The recounted value is pushed only when both MsgMana and the challenge grid exist.
			if (MsgMana.Instance != null && MessageChallengeGrid.m_Instance != null) {
				MsgMana.Instance.setTiaoZhanNum (m_TiaoZhanNum);
			}
		}
	}
	/// <summary>
	/// Rebuilds MeiliList from an array reply, using i_accept_num as the score and the array
	/// position as the rank.
	/// </summary>
	void ReceiveMeiLi (int cmd, JSONNode j)
	{
		JSONNode _email = j ;
		if (_email != null && _email.type == typeof(JSONArray)) {
			_instance.MeiliList.Clear ();
			JSONNode[] emailAry = _email.list.ToArray ();
			
			for (int i = 0; i < emailAry.Length; i++) {
				MeiLiData meiLiData = new MeiLiData();
				if (emailAry [i].HasField ("index_id") &&
				    emailAry [i].HasField ("user_id") &&
				    emailAry [i].HasField ("nick_name") &&
				    emailAry [i].HasField ("avatar_id") &&
				    emailAry [i].HasField ("i_accept_num") &&
				    emailAry [i].HasField ("send_time")) {
					int index_id = (int)emailAry [i].GetField ("index_id").n;
					meiLiData.index_id = index_id;
					int user_id = (int)emailAry [i].GetField ("user_id").n;
					meiLiData.user_id = user_id;
					string nick_name = emailAry [i].GetField ("nick_name").str;
					meiLiData.nick_name = nick_name;
					int avatar_id = (int)emailAry [i].GetField ("avatar_id").n;
					meiLiData.avatar_id = avatar_id;
					int max_score = (int)emailAry [i].GetField ("i_accept_num").n;
					meiLiData.score = max_score;
					string send_time = emailAry [i].GetField ("send_time").str;
					meiLiData.send_time = send_time;
					int new_flag = 0;
					meiLiData.new_flag = new_flag;
					int MingCi = i;
					meiLiData.MingCi = MingCi;
					// new_flag defaults to 0 when absent, so such entries count as read.
					if (emailAry [i].HasField ("new_flag")) {
						new_flag = (int)emailAry [i].GetField ("new_flag").n;
						meiLiData.new_flag = new_flag;
					}
					// Entries are kept only while the charm grid exists; otherwise the list stays
					// empty after the Clear above.
					if (MessageMeiLiGrid.m_Instance != null) {
						_instance.MeiliList.Add (meiLiData);
					}
				}
			}
			// Pushes m_MeiLiNum unchanged; this reply does not recount it.
			if (MsgMana.Instance != null && MessageMeiLiGrid.m_Instance != null) {
				MsgMana.Instance.setMeiLiNum (m_MeiLiNum);
			}
			if (MessageMeiLiGrid.m_Instance != null) {
				MessageMeiLiGrid.m_Instance.SetItem ();
			}
		}
	}
	/// <summary>
	/// Stores every note in a non-empty array reply through SmallPaperFileCtrl, then refreshes the
	/// badge with the current counter, which this reply does not change.
	/// </summary>
	void ReceiveXiaoZhiTiao (int cmd, JSONNode j)
	{
		JSONNode _email = j ;
		if (_email != null && _email.type == typeof(JSONArray)) {
            JSONNode[] emailAry = _email.list.ToArray();
            if (emailAry.Length >= 1)
            {
                SmallPaperFileCtrl.Instance.WriteFile(emailAry);

                //加写数组
                SmallPaperFileCtrl.Instance.WriteFilePaperEmail(emailAry);
            }
            if (MsgMana.Instance != null)
            {
                MsgMana.Instance.setXiaoZhiTiaoNum(m_XiaoZhiTiaoNum);
            }
		}
        // Runs outside the array check, so MsgMana receives the node whatever its type.
        if (MsgMana.Instance)
        {
            MsgMana.Instance.LoadSmallPaperEmail(j);
        }
	}

    /// <summary>
    /// Dispatches a pushed new-message notice by its "type": 0 charm, 1 mail, 2 challenge, 3 note.
    /// A missing type or any other value is ignored.
    /// </summary>
    void ReceiveNewMail(int cmd, JSONNode j)
    {
        int type = -1;
        if (j.HasField("type"))
        {
            type = (int)j.GetField("type").n;
            if (type == 0)
            {
                OnNewMeiLi(cmd, j);
            }
            else if (type == 1)
            {
                OnNewEmail(cmd, j);
            }
            else if (type == 2)
            {
                OnNewChallenge(cmd, j);
            }
            else if (type == 3)
            {
                OnNewXiaoZhiTiao(cmd, j);
            }
        }
    }
    /// <summary>
    /// Runs only when the push has both "titles" and "expire_time". The outcome depends on
    /// Email_equidID and GameMessageMgr.CrownIDZ, where -1 is treated as no current crown.
    /// </summary>
    void OnAddTitlesMail(int cmd, JSONNode j)
    {
        if (j.HasField("titles") && j.HasField("expire_time"))
        {
            int titles = (int)j.GetField("titles").n;
            JSONNode expire_time = j.GetField("expire_time");
            if (Email_equidID == 10000001)
            {
                if (Email_equidID < GameMessageMgr.Instance.CrownIDZ || GameMessageMgr.Instance.CrownIDZ == -1 || Email_equidID == 10000001)
                {
                    GongYongRole = true;
                }
            }
            else if (Email_equidID == 10000002)
            {
                if (Email_equidID > GameMessageMgr.Instance.CrownIDZ && GameMessageMgr.Instance.CrownIDZ != -1)
                {
                    Email_equidID = 10000001;
                    GongYongRole = true;
                }
                else
                {
                    GongYongRole = true;
                }
            }
            else if (Email_equidID == 10000003)
            {
                if (Email_equidID > GameMessageMgr.Instance.CrownIDZ && GameMessageMgr.Instance.CrownIDZ != -1)
                {
                    Email_equidID = GameMessageMgr.Instance.CrownIDZ;
                    GongYongRole = true;
                }
                else
                {
                    GongYongRole = true;
                }
            }
        }
    }
	//点赞
	public void DianZan (int friendId)
	{
		JSONObject jSONObject = new JSONObject (JSONObject.Type.OBJECT);
		jSONObject.AddField ("friend_user_id", friendId);
		MyNet.SocketClient.Instance.RequestAsyn ("gamelogic.friend.praise", jSONObject);
	}
	//一键服务器删除
	public void SendNetOverDelete (List<int> emailId)
	{ 
        JSONObject jSONObject = new JSONObject (JSONObject.Type.OBJECT);
        for (int i = 0; i < emailId.Count; i++)
        {
            jSONObject.AddField("index_id", emailId[i]);
        }
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.message.delete", jSONObject);
        UIMgr.Instance.ShowNetLoading();
    }
    //删除 (单个服务器删除)
    public void SendDeleteEmail(int emailId, GameObject grid, GameObject item)
    {
        MsgMana.Instance.delteGrid = grid;
        MsgMana.Instance.delteItem = item;
        MsgMana.Instance.deleteId = emailId;
        m_Instance.SendDeleteEmailNet();
    }
    /// <summary>
    /// Must run after MsgMana.deleteId is set, since it sends whatever id is stored there.
    /// </summary>
    public void SendDeleteEmailNet()
    {
		JSONObject jSONObject = new JSONObject (JSONObject.Type.OBJECT);
		jSONObject.AddField ("index_id", MsgMana.Instance.deleteId);
		MyNet.SocketClient.Instance.RequestAsyn ("gamelogic.message.delete", jSONObject);
        UIMgr.Instance.ShowNetLoading();
	}
	/// <summary>
	/// Always hides the indicator. Only result 0 lets MsgMana remove the stored entry; other
	/// results and a missing result change nothing.
	/// </summary>
	void ReceiveDeleteEmail (int cmd, JSONNode j)
	{
        UIMgr.Instance.HideNetLoading();
		if (j.HasField ("result")) {
			int result = (int)j.GetField ("result").n;
			if (result == 0) {
                MsgMana.Instance.DeleteMail();
			}
		}
	}
	//领取附件
	public void SendLingQuFuJian (int emailId, int equipNum, GameObject grid, GameObject item)
	{
		MsgMana.Instance.delteGrid = grid;
		MsgMana.Instance.delteItem = item;
		JSONObject jSONObject = new JSONObject (JSONObject.Type.OBJECT);
		jSONObject.AddField ("index_id", emailId);
		MyNet.SocketClient.Instance.RequestAsyn ("gamelogic.message.getAttachment", jSONObject);
        UIMgr.Instance.ShowNetLoading();
	}
	//一键请空
	public void OneKeyQingKongMeiLi ()
	{
		if (MsgMana.Instance.m_MeiLiGrid.transform.childCount <= 0) {
			return;
		}
        string message = "是否删除所有邮件";
        NoticeButtonFunc event1 = new NoticeButtonFunc(m_Instance.SetDeleteMeiLiEmail);
        NoticeWindowsController.Instance.ShowNotice(message, event1, WindowsType.two_button);
	}
	public void OneKeyQingKongTiaoZhan ()
	{
		if (MsgMana.Instance.m_TiaoZhanGrid.transform.childCount <= 0) {
			return;
		}
        string message = "是否删除所有邮件";
        NoticeButtonFunc event1 = new NoticeButtonFunc(m_Instance.SetDeleteTiaoZhanEmail);
        NoticeWindowsController.Instance.ShowNotice(message, event1, WindowsType.two_button);
	}
	public void OneKeyQingKongEmail ()
	{
        if (MsgMana.Instance.m_EmailGrid.transform.childCount <= 0) {
			return;
		}
        string message = "是否删除所有邮件";
        NoticeButtonFunc event1 = new NoticeButtonFunc(m_Instance.SetDeleteEmail);
        NoticeWindowsController.Instance.ShowNotice(message, event1, WindowsType.two_button);
	}
    /// <summary>
    /// Collects the index_id of every child in the grid via its item component, then sends them in
    /// one delete request.
    /// </summary>
    private void SetDeleteEmail()
    {
        List<int> EmailIDs = new List<int>();
        GameObject m_Grid = MsgMana.Instance.m_EmailGrid;
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            Transform childTransform = m_Grid.transform.GetChild(i);
            int index_id = childTransform.GetComponent<EmailItem>().index_id;
            EmailIDs.Add(index_id);
        }
        NetOneKeyQingKong(ref m_Grid,ref EmailIDs,ref MsgMana.Instance.m_RequireDeleteAllEmail);
    }
    public void SetDeleteMeiLiEmail()
    {
        List<int> EmailIDs = new List<int>();
        GameObject m_Grid = MsgMana.Instance.m_MeiLiGrid;
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            Transform childTransform = m_Grid.transform.GetChild(i);
            int index_id = childTransform.GetComponent<MessageMeiLiItem>().index_id;
            EmailIDs.Add(index_id);
        }
        NetOneKeyQingKong(ref m_Grid,ref EmailIDs,ref MsgMana.Instance.m_RequireDeleteAllMeiLi);
    }
    public void SetDeleteTiaoZhanEmail()
    {
        List<int> EmailIDs = new List<int>();
        GameObject m_Grid = MsgMana.Instance.m_TiaoZhanGrid;
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            Transform childTransform = m_Grid.transform.GetChild(i);
            int index_id = childTransform.GetComponent<MessageChallengeItem>().index_id;
            EmailIDs.Add(index_id);
        }
        NetOneKeyQingKong(ref m_Grid, ref EmailIDs, ref MsgMana.Instance.m_RequireDeleteAllTiaoZhan);
    }
    public void SetDeleteSmallPaperEmail()
    {
        List<int> EmailIDs = new List<int>();
        GameObject m_Grid = MsgMana.Instance.m_XiaoZhiTiaoGrid;
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            Transform childTransform = m_Grid.transform.GetChild(i);
            int index_id = childTransform.GetComponent<PaperItem>().index_id;
            EmailIDs.Add(index_id);
        }
        NetOneKeyQingKong(ref m_Grid, ref EmailIDs, ref MsgMana.Instance.m_RequireDeleteAllXiaoZhiTiao);
    }

    /// <summary>
    /// Stores the grid on MsgMana for the delete reply, sends all ids in one request, and raises
    /// the MsgMana flag passed by reference. That lets each caller choose which of its
    /// require-delete-all flags is set.
    /// </summary>
    private void NetOneKeyQingKong(ref GameObject m_Grid, ref List<int> EmailIDs,ref bool require)
    {
        MsgMana.Instance.delteGrid = m_Grid;
        JSONObject jSONObject = new JSONObject(JSONObject.Type.OBJECT);
        for (int i = 0; i < EmailIDs.Count; i++)
        {
            jSONObject.AddField("index_id", EmailIDs[i]);
        }
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.message.delete", jSONObject);
        UIMgr.Instance.ShowNetLoading();
        require = true;
    }

	//附件一键领取
	public void OneKeyLingQu ()
	{
		if (MsgMana.Instance.m_EmailGrid.transform.childCount <= 0) {
			return;
		}
		for (int i = 0; i < MsgMana.Instance.m_EmailGrid.transform.childCount; i++) {
			Transform childTransform = MsgMana.Instance.m_EmailGrid.transform.GetChild (i);
			int _type = childTransform.GetComponent<EmailItem> ().type;
			if (_type == 1) {
					int index_id = childTransform.GetComponent<EmailItem> ().index_id;
					int equipNum = childTransform.GetComponent<EmailItem> ().equipNum;
                    MsgMana.Instance.FuJianEmailIDs.Add(index_id);
			}
		}
        MsgMana.Instance.delteGrid = MsgMana.Instance.m_EmailGrid;
        JSONObject jSONObject = new JSONObject(JSONObject.Type.OBJECT);
        for (int i = 0; i < MsgMana.Instance.FuJianEmailIDs.Count; i++)
        {
            jSONObject.AddField("index_id", MsgMana.Instance.FuJianEmailIDs[i]);
        }
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.message.getAttachment", jSONObject);
        UIMgr.Instance.ShowNetLoading();
        // This flag makes ReceiveLingQuEmail mark the whole grid as claimed instead of calling
        // LingQu for a single item.
        MsgMana.Instance.m_RequireLingQuAllEmail = true;
	}

	/// <summary>
	/// Result 0 claims, 1 and 2 show error tips, and the indicator is hidden in every case,
	/// including a reply without a result.
	/// </summary>
	void ReceiveLingQuEmail (int cmd, JSONNode j)
	{
		if (j.HasField ("result")) {
			int result = (int)j.GetField ("result").n;
			if (result == 0) {
                if (MsgMana.Instance.m_RequireLingQuAllEmail)
                {
                    MsgMana.Instance.m_UIIsLingQuAllEmail = true;
                }
                else
                {
                    MsgMana.Instance.LingQu();
                }
                NoticeWindowsController.Instance.ShowTips("领取成功");
			}
			if (result == 1) {
                NoticeWindowsController.Instance.ShowTips("邮箱不存在!");
			}
			if (result == 2) {
                NoticeWindowsController.Instance.ShowTips("附件不存在!");
			}
		}
        UIMgr.Instance.HideNetLoading();
	}



	//阅读邮件
    public void SendReadMail(int mailId, MESSAGE_TYPE type)
    {
        m_pReadMailType = type;
	
		JSONObject jSONObject = new JSONObject (JSONObject.Type.OBJECT);
		jSONObject.AddField ("index_id", mailId);
		MyNet.SocketClient.Instance.RequestAsyn ("gamelogic.message.read", jSONObject);
	}
	/// <summary>
	/// On result 0, the counter for the stored type drops by one and is pushed to MsgMana. For
	/// example, m_EmailNum 3 becomes 2 after an email read. Note reads and non-zero results change
	/// nothing.
	/// </summary>
	void ReceiveReadMail (int cmd, JSONNode j)
	{
		int result = -1;
		if (j.HasField ("result")) {
			result = (int)j.GetField ("result").n;
		}
		if (result == 0) {
            if (m_pReadMailType == MESSAGE_TYPE.EMAIL)
            {
                m_EmailNum--;
                if (MsgMana.Instance) {
                    MsgMana.Instance.setEmailNum(m_EmailNum);
                }
            } else if (m_pReadMailType == MESSAGE_TYPE.MEILI) {
                m_MeiLiNum--;
                if (MsgMana.Instance) {
                    MsgMana.Instance.setMeiLiNum(m_MeiLiNum);

                }
            } else if (m_pReadMailType == MESSAGE_TYPE.CHALLENGE) {
                m_TiaoZhanNum--;
                if (MsgMana.Instance) {
                    MsgMana.Instance.setTiaoZhanNum(m_TiaoZhanNum);
                }
            }
        }
	}
    /// <summary>
    /// Returns true at the first email grid child whose type is 1, and false for an empty grid or
    /// when none match.
    /// </summary>
    private bool IsHasFuJian()
    {
        for (int i = 0; i < MsgMana.Instance.m_EmailGrid.transform.childCount; i++)
        {
            Transform childTransform = MsgMana.Instance.m_EmailGrid.transform.GetChild(i);
            int _type = childTransform.GetComponent<EmailItem>().type;
            if (_type == 1)
            {
                return true;
            }
        }
        return false;
    }
	/// <summary>
	/// One row per attachment, filled by ReceiveEmail. Header fields are repeated on each row of
	/// the same mail.
	/// </summary>
	public class EmailData
	{
		public int new_flag;
		public int index_id;
		public int user_id;
		public string nick_name;
		public int avatar_id;
		public string title;
		public string content;
		public int type;
		public string send_time;
		public int equipId;
		public int equipNum;
		public int help_id;
		public int help_state;
		public int MingCi;
	}

	/// <summary>
	/// One charm entry. Its score comes from i_accept_num, and MingCi is its position in the server
	/// array.
	/// </summary>
	public class MeiLiData
	{
		public int new_flag;
		public int index_id;
		public int user_id;
		public string nick_name;
		public int avatar_id;
		public int score;
		public string send_time;
		public int MingCi;
	}

}
