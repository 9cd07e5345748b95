/*
 * Files of the notes (小纸条) in the player's folder, under SmallPaper/: the history with each
 * partner (<user id>.json, read back by SmallPaperControl) and PaperEmail.json, the notes now in the
 * mailbox (newest first). The mailbox notes are grouped by sender into PaperMailBags: num counts the
 * notes not yet opened, email_indexIDs are the mail ids (deleted on the server once read).
 * Written through FileHelper, which also trims both files to the caps below.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class SmallPaperFileCtrl
{
	private static SmallPaperFileCtrl _instance;

	public int MaxRecordLine = 50;             //每个好友保存的聊天记录条数
	public int MaxRecordLinePaperEmail = 50;   //信箱保存的小纸条条数

	private const string PaperEmailFile = "PaperEmail.json";

	private Dictionary<int, PaperMailBag> m_PaperBags = new Dictionary<int, PaperMailBag>();
	private List<int> m_ReadIDs = new List<int>();   //已读的小纸条

	public static SmallPaperFileCtrl Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SmallPaperFileCtrl();
			}
			return _instance;
		}
	}

	// the folder follows the account that is logged in
	private string FolderPath
	{
		get { return FileHelper.Instance.CreateFolder(CreateLogInArchive.Instance.UserfolderPath, "SmallPaper") + "/"; }
	}

	#region 聊天记录
	/// <summary>
	/// 读取和某个好友的聊天记录
	/// </summary>
	public List<PaperFile> ReadFile(int playerId)
	{
		return ReadList(playerId + ".json");
	}

	/// <summary>
	/// 收到的小纸条写入发送者的聊天记录
	/// </summary>
	public void WriteFile(JSONNode[] papers)
	{
		Dictionary<int, List<JSONNode>> bySender = new Dictionary<int, List<JSONNode>>();
		foreach (JSONNode paper in papers)
		{
			if (!paper.HasField("index_id") || !paper.HasField("user_id"))
			{
				continue;
			}
			int userId = paper.GetField("user_id").n;
			if (!bySender.ContainsKey(userId))
			{
				bySender.Add(userId, new List<JSONNode>());
			}
			bySender[userId].Add(paper);
		}
		foreach (KeyValuePair<int, List<JSONNode>> sender in bySender)
		{
			AppendHistory(sender.Key, sender.Value);
		}
	}

	/// <summary>
	/// 自己发出的小纸条写入和playerId的聊天记录
	/// </summary>
	public void FormatJson(List<int> ids, List<string> words, int playerId, List<string> t1, List<string> t2)
	{
		List<JSONNode> nodes = new List<JSONNode>();
		for (int i = 0; i < ids.Count && i < words.Count; i++)
		{
			JSONClass node = new JSONClass();
			node.AddField("index_id", ids[i]);
			node.AddField("user_id", MainPlayerController.Instance.m_iUserId);
			node.AddField("nick_name", MainPlayerController.Instance.m_strUserName);
			node.AddField("avatar_id", Role.curRoleID);
			node.AddField("content", words[i]);
			node.AddField("send_time", i < t1.Count ? t1[i] : string.Empty);
			node.AddField("send_time2", i < t2.Count ? t2[i] : string.Empty);
			nodes.Add(node);
		}
		AppendHistory(playerId, nodes);
	}

	// appends in index order what the file does not hold yet
	private void AppendHistory(int playerId, List<JSONNode> nodes)
	{
		List<int> known = new List<int>();
		foreach (PaperFile pf in ReadFile(playerId))
		{
			known.Add(pf.index_id);
		}
		List<JSONNode> add = new List<JSONNode>();
		foreach (JSONNode node in nodes)
		{
			if (!known.Contains(node.GetField("index_id").n))
			{
				add.Add(node);
			}
		}
		if (add.Count == 0)
		{
			return;
		}
		add.Sort((a, b) => a.GetField("index_id").n.CompareTo(b.GetField("index_id").n));
		FileHelper.Instance.WriteFileMultLine(FolderPath, playerId + ".json", add);
	}
	#endregion

	#region 信箱里的小纸条
	/// <summary>
	/// 信箱里的小纸条(新的在前)
	/// </summary>
	public List<PaperFile> ReadFilePaperEmail()
	{
		return ReadList(PaperEmailFile);
	}

	/// <summary>
	/// 收到的小纸条加入信箱文件
	/// </summary>
	public void WriteFilePaperEmail(JSONNode[] papers)
	{
		List<JSONNode> nodes = new List<JSONNode>();
		List<int> known = new List<int>();
		foreach (PaperFile pf in ReadFilePaperEmail())
		{
			nodes.Add(ToNode(pf));
			known.Add(pf.index_id);
		}
		foreach (JSONNode paper in papers)
		{
			if (paper.HasField("index_id") && paper.HasField("user_id") && !known.Contains(paper.GetField("index_id").n))
			{
				nodes.Add(paper);
				known.Add(paper.GetField("index_id").n);
			}
		}
		nodes.Sort((a, b) => b.GetField("index_id").n.CompareTo(a.GetField("index_id").n));
		FileHelper.Instance.WriteFileMultLinePaperEmail(FolderPath, PaperEmailFile, nodes);
		LoadPaperBags();
	}

	/// <summary>
	/// 清空信箱文件(重新向服务器请求之前)
	/// </summary>
	public void ClearPaperEmail()
	{
		FileHelper.Instance.CreateFile(FolderPath, PaperEmailFile, string.Empty);
		LoadPaperBags();
	}

	/// <summary>
	/// 删除的小纸条移出信箱文件
	/// </summary>
	public void RemovePaperEmail(int userId)
	{
		List<JSONNode> nodes = new List<JSONNode>();
		foreach (PaperFile pf in ReadFilePaperEmail())
		{
			if (pf.m_SendUserID != userId)
			{
				nodes.Add(ToNode(pf));
			}
		}
		FileHelper.Instance.WriteFileMultLinePaperEmail(FolderPath, PaperEmailFile, nodes);
		LoadPaperBags();
	}

	public int GetSmallPaperMailNum(int userId)
	{
		PaperMailBag bag;
		return m_PaperBags.TryGetValue(userId, out bag) ? bag.num : 0;
	}

	/// <summary>
	/// 打开后该好友的小纸条算作已读
	/// </summary>
	public void ClearSmallPaperBag(int userId)
	{
		PaperMailBag bag;
		if (m_PaperBags.TryGetValue(userId, out bag))
		{
			foreach (int id in bag.email_indexIDs)
			{
				if (!m_ReadIDs.Contains(id))
				{
					m_ReadIDs.Add(id);
				}
			}
			bag.num = 0;
		}
	}

	public List<int> GetSmallPaperMailIDs(int userId)
	{
		PaperMailBag bag;
		return m_PaperBags.TryGetValue(userId, out bag) ? new List<int>(bag.email_indexIDs) : new List<int>();
	}

	// groups the mailbox file by sender
	private void LoadPaperBags()
	{
		m_PaperBags.Clear();
		foreach (PaperFile pf in ReadFilePaperEmail())
		{
			PaperMailBag bag;
			if (!m_PaperBags.TryGetValue(pf.m_SendUserID, out bag))
			{
				bag = new PaperMailBag();
				bag.user_id = pf.m_SendUserID;
				bag.email_index = pf.index_id;
				m_PaperBags.Add(pf.m_SendUserID, bag);
			}
			bag.email_indexIDs.Add(pf.index_id);
			if (!m_ReadIDs.Contains(pf.index_id))
			{
				bag.num++;
			}
		}
	}
	#endregion

	private List<PaperFile> ReadList(string name)
	{
		string data = FileHelper.Instance.LoadFile(FolderPath, name);
		if (string.IsNullOrEmpty(data) || data.Trim().Length == 0)
		{
			return new List<PaperFile>();
		}
		return JSonTable.ReadFromString<PaperFile>(data);
	}

	private JSONNode ToNode(PaperFile pf)
	{
		JSONClass node = new JSONClass();
		node.AddField("index_id", pf.index_id);
		node.AddField("user_id", pf.m_SendUserID);
		node.AddField("nick_name", pf.nick_name);
		node.AddField("avatar_id", pf.avatar_id);
		node.AddField("content", pf.m_Content);
		node.AddField("send_time", pf.m_Time1);
		node.AddField("send_time2", pf.m_Time2);
		return node;
	}
}
