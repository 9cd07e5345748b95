/*
 * Saves chat to disk in a "ChatStore" folder under the user folder, using dialog.json and
 * message.json. Both files are created empty on first use. Reads parse each JSON array through
 * JSonTable into dictionaries keyed by userID and by index. A save writes to a sibling file ending
 * in "new" and replaces the old file when it has content; otherwise it writes the file directly.
 * Destroy drops the singleton, so the next instance() works out the paths again.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SimpleJSON;

// 聊天文件读取存储类
public class ChatStore
{
	static ChatStore _instance;
	public readonly string _floderName;
	public readonly string _dlgFileName;
	public readonly string _msgFileName;
	public readonly string _dlgFilePathAll;
	public readonly string _msgFilePathAll;

	public ChatStore ()
	{
		// No separator is added between UserfolderPath and "ChatStore", so UserfolderPath must end
		// with one.
		_floderName = CreateLogInArchive.Instance.UserfolderPath + "ChatStore";
	    _dlgFileName = "dialog.json";
        _dlgFilePathAll = _floderName + "/" + _dlgFileName;
        _msgFileName = "message.json";
        _msgFilePathAll = _floderName + "/" + _msgFileName;

		if (!Directory.Exists(_floderName))
		{
		Directory.CreateDirectory(_floderName);
		}
	if (!File.Exists(_dlgFilePathAll))
	  {
		FileHelper.Instance.CreateFile(_dlgFilePathAll ,string.Empty);
	  }
	if (!File.Exists(_msgFilePathAll))
	  {
		FileHelper.Instance.CreateFile(_msgFilePathAll ,string.Empty);
	  }
	}

	public static ChatStore instance()
	{
		if (_instance == null) {
			_instance = new ChatStore();
		}
		return _instance;
	}

	//从文件中读数据
	public Dictionary<int, Dialog> readAllDialog()
	{
		Dictionary<int, Dialog> alldialog = new Dictionary<int, Dialog>();
		string filesStr = FileHelper.Instance.LoadFile( _dlgFilePathAll );
		if (!string.IsNullOrEmpty(filesStr))
		{
			List<Dialog> list = JSonTable.ReadFromString<Dialog>( filesStr );
			foreach( Dialog dialog in list )
			{
				// A userID repeated in the file makes Dictionary.Add throw.
				alldialog.Add( dialog.userID, dialog );
			}
		}
		return alldialog;
	}

	//从文件中读数据
	public Dictionary<int, Msg> readAllMsg()
	{
		Dictionary<int, Msg> allmessage = new Dictionary<int, Msg>();
		string filesStr = FileHelper.Instance.LoadFile( _msgFilePathAll );
		if (!string.IsNullOrEmpty(filesStr))
		{
			List<Msg> list = JSonTable.ReadFromString<Msg>( filesStr );
			foreach( Msg msg in list )
			{
				// Likewise, a message index repeated in the file makes Dictionary.Add throw.
				allmessage.Add( msg.index, msg );
			}
		}
		return allmessage;
	}

	//将数据存入文件
	public void SaveAllDialog( Dictionary<int, Dialog>alldialog )
	{
		// The existing file is read only to see whether it is empty, which decides between writing
		// directly and replacing through a temporary file.
		string filesStr = FileHelper.Instance.LoadFile( _dlgFilePathAll );
		if (!string.IsNullOrEmpty(filesStr)) 
		{
			string newFile = _dlgFilePathAll + "new";
			WriteAllDialog(alldialog,newFile);
            FileHelper.Instance.ReplaceFile(newFile, _dlgFilePathAll);
		} 
		else
		{
			WriteAllDialog(alldialog,_dlgFilePathAll);
		}
	}
	
	public void WriteAllDialog( Dictionary<int, Dialog>alldialog, string filename )
	{
		JSONObject allDialogObj = new JSONObject (JSONObject.Type.ARRAY);
		foreach( Dialog subDialog in alldialog.Values )
		{
			// Dialogs with no messages, such as ones created only by list sync, are never written.
			if (subDialog.msgList.Count <= 0 )
			{
				continue;
			}
			JSONObject dialogObj = new JSONObject (JSONObject.Type.OBJECT);
			dialogObj.AddField( "hasNew", subDialog.hasNew );
			dialogObj.AddField( "userID", subDialog.userID );
			dialogObj.AddField( "roleID", subDialog.roleID );
			dialogObj.AddField( "name", subDialog.name );
				
				//定义数组，增加命令
			JSONObject msgArr = new JSONObject (JSONObject.Type.ARRAY);
			for (int i = 0; i < subDialog.msgList.Count; i++) 
			{
				// Only message indexes are stored here; the text lives in message.json under the
				// same index.
				msgArr.Add( subDialog.msgList[i] );
			}
			dialogObj.AddField( "msgList", msgArr );
			dialogObj.AddField( "lastMsg", subDialog.lastMsg );
			dialogObj.AddField( "lastTime", subDialog.lastTime );
			dialogObj.AddField( "lastIndex", subDialog.lastIndex );
			allDialogObj.Add( dialogObj );
		}
		FileHelper.Instance.CreateFile(filename, allDialogObj.ToString());
	}

	public void SaveAllMsg( Dictionary<int,Msg>allmsg )
	{
		string filesStr = FileHelper.Instance.LoadFile( _msgFilePathAll );
		if (!string.IsNullOrEmpty(filesStr)) 
		{

			string newFile = _msgFilePathAll + "new";
			WriteAllMsg(allmsg, newFile);
            FileHelper.Instance.ReplaceFile(newFile, _msgFilePathAll);
		} 
		else
		{
			WriteAllMsg(allmsg, _msgFilePathAll);
		}
	}

	public void WriteAllMsg( Dictionary<int,Msg>allmsg, string filename)
	{
		JSONObject allMsgObj = new JSONObject (JSONObject.Type.ARRAY);
		// Every message in the dictionary is written, whether or not a saved dialog refers to it.
		foreach( Msg subMsg in allmsg.Values )
		{
			JSONObject msgObj = new JSONObject (JSONObject.Type.OBJECT);
			msgObj.AddField( "index", subMsg.index );
			msgObj.AddField( "time", subMsg.time );
			msgObj.AddField( "text", subMsg.text );
			msgObj.AddField( "type", subMsg.type );
			allMsgObj.Add( msgObj );
		}
		FileHelper.Instance.CreateFile(filename, allMsgObj.ToString());
	}

	public void Destroy()
	{
		_instance = null;
	}
}
