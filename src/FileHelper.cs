/*
 * Keeps local data in text files: it creates folders and files, reads a file back as one string,
 * and writes lists of JSON nodes as hand-built JSON arrays for letters, dialogs and messages.
 * Letter writes first trim records past limits from SmallPaperFileCtrl and report the removed
 * index_id values through MessageNet.SendNetOverDelete, then write. LoadFile and the list writers
 * lock on the single shared instance. That lock is re-entrant on one thread, so their nested calls
 * to one another do not block. Stored letters are read back with JSonTable.ReadFromString into
 * PaperFile objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;

public class FileHelper
{
    /// <summary>
    /// Created eagerly, so the null check in Instance only matters if this field is set to null
    /// later.
    /// </summary>
    private static FileHelper sInstance = new FileHelper();

    /// <summary>
    /// Path and folder name are joined with no separator, so path must end in one; the joined path
    /// is returned whether the folder was made now or existed already.
    /// </summary>
    public string CreateFolder(string path, string FolderName)
    {
        String stringPath = path + FolderName;
        if (!Directory.Exists(stringPath))
        {
            Directory.CreateDirectory(stringPath);
        }
        return stringPath;
    }

    public void CreateFile(string path, string name, string info)
    {

        CreateFile(path + name, info);
    }

    /// <summary>
    /// CreateText replaces any existing file, and WriteLine adds a line break, so even empty info
    /// leaves a file holding one line break.
    /// </summary>
    public void CreateFile(string allname, string info)
    {
        lock (this)
        {
            StreamWriter sw;
            FileInfo t = new FileInfo(allname);
            sw = t.CreateText();
            sw.WriteLine(info);
            sw.Close();
            sw.Dispose();
        }

    }

    /// <summary>
    /// 写信件内容
    /// </summary>
    /// <param name="path"></param>
    /// <param name="name"></param>
    /// <param name="info"></param>
    public void WriteFileMultLine(string path, string name, string info)
    {
        // FileMode.Create truncates an existing file; info is written as is, with no line break
        // added.
        FileStream stream2 = new FileStream(path + name, FileMode.Create);
        StreamWriter sw = new StreamWriter(stream2);            
        sw.Write(info);
        sw.Close();
        sw.Dispose();
    }

    /// <summary>
    /// Keeps the letter file within MaxRecordLine before new letters are appended. The count to
    /// drop is stored plus incoming minus the limit, capped at the stored count, and the oldest
    /// records at the front go first. For example, 48 stored, 5 incoming and a limit of 50 give 3,
    /// so the first three stored records are removed and their index_id values are sent to the
    /// server.
    /// </summary>
    private void DeleteSomeFile(string path, string name, List<JSONNode> objs)
    {
        lock (this)
        {
            List<PaperFile> listPaperFile = new List<PaperFile>();
            bool overPassMax = false;
            List<int> listDeleteID = new List<int>();
            string data = FileHelper.Instance.LoadFile(path, name);
            if (data != string.Empty)
            {
                listPaperFile = JSonTable.ReadFromString<PaperFile>( data );
            }
            // The null check covers a null result from ReadFromString, in which case nothing is
            // trimmed.
            if (listPaperFile != null)
            {
                int length = listPaperFile.Count;
                int lengthRead = objs.Count;

                int total = length + lengthRead - SmallPaperFileCtrl.Instance.MaxRecordLine;
                if (total > 0)
                {
                    // Only stored records can be removed here; incoming letters are always kept.
                    total = Math.Min(total, listPaperFile.Count);
                    overPassMax = total > 0;
                    if (total > 0)
                    {
                        for (int i = 0; i < total; i++)
                        {
                            int index_id = listPaperFile[0].index_id;
                            listDeleteID.Add(index_id);
                            listPaperFile.Remove(listPaperFile[0]);
                        }
                    }
                }
            }

            if (overPassMax)
            {
                MessageNet.m_Instance.SendNetOverDelete( listDeleteID );
                List<JSONNode> listTotalJsonNode = new List<JSONNode>();
                // Surviving records are turned back into nodes with the incoming key names, which
                // WriteFileMultLineNoCheck maps to the stored names again as it rewrites the whole
                // file.
                for (int i = 0; i < listPaperFile.Count; i++)
                {

                    JSONClass node = new JSONClass();
                    node.AddField("index_id", listPaperFile[i].index_id);
                    node.AddField("user_id", listPaperFile[i].m_SendUserID);
                    node.AddField("nick_name", listPaperFile[i].nick_name);
                    node.AddField("avatar_id", listPaperFile[i].avatar_id);
                    node.AddField("content", listPaperFile[i].m_Content);
                    node.AddField("send_time", listPaperFile[i].m_Time1);
                    node.AddField("send_time2", listPaperFile[i].m_Time2);
                    listTotalJsonNode.Add(node);
                }
                WriteFileMultLineNoCheck(path, name, listTotalJsonNode);
            }
        }
    }

    /// <summary>
    /// Trims the incoming list, not the stored file. When objs has more than
    /// MaxRecordLinePaperEmail entries, the excess is removed from the end of objs, and the caller
    /// sees the change. For example, 25 incoming with a limit of 20 removes the last 5 and reports
    /// their index_id values. Entries lacking index_id are not removed, so fewer may go.
    /// </summary>
    public void DeleteSomeFilePaperEmail(string path, string name, List<JSONNode> objs)
    {
        List<PaperFile> listPaperFile = new List<PaperFile>();
        bool overPassMax = false;
        List<int> listDeleteID = new List<int>();
        lock (this)
        {
            string data = FileHelper.Instance.LoadFile(path, name);
            if (data != string.Empty)
            {
                listPaperFile = JSonTable.ReadFromString<PaperFile>( data );
            }
            if (listPaperFile != null)
            {
                int lengthRead = objs.Count;

                int total = lengthRead - SmallPaperFileCtrl.Instance.MaxRecordLinePaperEmail;
                // The second test fails when the limit is zero or less, which leaves objs
                // untouched.
                if (total > 0 && total < objs.Count)
                {
                    overPassMax = true;

                    for (int i = 0; i < total; i++)
                    {
                        if (objs[objs.Count - 1].HasField("index_id"))
                        {
                            int index_id = objs[objs.Count - 1].GetField("index_id").n;
                            listDeleteID.Add(index_id);
                            objs.Remove(objs[objs.Count - 1]);
                        }

                    }

                }

            }
        }

        // This rewrite of the stored records is outside this method's lock; from
        // WriteFileMultLinePaperEmail it runs under the caller's lock and is then overwritten with
        // the trimmed objs.
        if (overPassMax)
        {
            MessageNet.m_Instance.SendNetOverDelete(listDeleteID);
            List<JSONNode> listTotalJsonNode = new List<JSONNode>();
            for (int i = 0; i < listPaperFile.Count; i++)
            {

                JSONClass node = new JSONClass();
                node.AddField("index_id", listPaperFile[i].index_id);
                node.AddField("user_id", listPaperFile[i].m_SendUserID);
                node.AddField("nick_name", listPaperFile[i].nick_name);
                node.AddField("avatar_id", listPaperFile[i].avatar_id);
                node.AddField("content", listPaperFile[i].m_Content);
                node.AddField("send_time", listPaperFile[i].m_Time1);
                node.AddField("send_time2", listPaperFile[i].m_Time2);
                listTotalJsonNode.Add(node);
            }
            WriteFileMultLineNoCheckPaperEmail(path, name, listTotalJsonNode);
        }
    }


    /// <summary>
    /// 写信件List
    /// </summary>
    /// <param name="path"></param>
    /// <param name="name"></param>
    /// <param name="info"></param>
    public void WriteFileMultLine(string path, string name, List<JSONNode> objs)
    {
        // Trimming runs before the file is read below, so the append starts from the trimmed
        // content.
        DeleteSomeFile(path, name, objs);

        
        lock (this)
        {
            bool firstFlg = false;
            // The old text must be read before the StreamWriter opens, because opening it
            // truncates the file.
            string data = FileHelper.Instance.LoadFile(path, name);
            StreamWriter sw = new StreamWriter(path + name);
            //写文件逻辑
            if (data != string.Empty)
            {
                #region 追加
                // Appending keeps the text up to the last "]", writes it back, then adds the new
                // objects and a fresh "]"; e.g. "[{A}]" becomes "[{A}" then ",{B}]". Text ending
                // in "[" here means an empty array, so the first new object gets no comma.
                int endIndex = data.LastIndexOf("]");
                if (endIndex != -1)
                {
                    data = data.Substring(0, endIndex);
                    sw.Write(data);
                    firstFlg = data.TrimEnd().EndsWith("[");
                }
                #endregion

            }
            else
            {
                sw.Write("[");
                firstFlg = true;
            }

            for (int i = 0; i < objs.Count; i++)
            {
                if (firstFlg)
                {
                    sw.Write("{");
                    firstFlg = false;
                }
                else
                {
                    sw.Write(",{");
                }

                // index_id is written without a leading comma and every later field with one, so
                // each object is expected to start with index_id.
                if (objs[i].HasField("index_id"))
                {
                    int index_id = objs[i].GetField("index_id").n;
                    sw.Write("\"index_id\":" + index_id);
                }
                if (objs[i].HasField("user_id"))
                {
                    int m_SendUserID = objs[i].GetField("user_id").n;
                    // Incoming keys are stored under other names: user_id as m_SendUserID, content
                    // as m_Content, send_time and send_time2 as m_Time1 and m_Time2.
                    sw.Write(",\"m_SendUserID\":" + m_SendUserID);
                }
                if (objs[i].HasField("nick_name"))
                {
                    string name_i = objs[i].GetField("nick_name").str;
                    // Names and content go through EscapeJson; the time strings are written
                    // unchanged.
                    sw.Write(",\"nick_name\":\"" + EscapeJson(name_i) + "\"");
                }
                if (objs[i].HasField("avatar_id"))
                {
                    int avatar_id = objs[i].GetField("avatar_id").n;
                    sw.Write(",\"avatar_id\":" + avatar_id);
                }
                if (objs[i].HasField("content"))
                {
                    string m_Content = objs[i].GetField("content").str;
                    sw.Write(",\"m_Content\":\"" + EscapeJson(m_Content) + "\"");
                }
                if (objs[i].HasField("send_time"))
                {
                    string m_Time1 = objs[i].GetField("send_time").str;
                    sw.Write(",\"m_Time1\":\"" + m_Time1 + "\"");
                }
                if (objs[i].HasField("send_time2"))
                {
                    string m_Time2 = objs[i].GetField("send_time2").str;
                    sw.Write(",\"m_Time2\":\"" + m_Time2 + "\"");
                }

                sw.Write("}");
            }
            sw.Write("]");
            sw.Close();
            sw.Dispose();
        }


    }

    /// <summary>
    /// 写入信件记录--限住MAX
    /// </summary>
    /// <param name="path"></param>
    /// <param name="name"></param>
    /// <param name="objs"></param>
    public void WriteFileMultLinePaperEmail(string path, string name, List<JSONNode> objs)
    {
        // Trims objs and then rewrites the whole file with what remains, so stored letters not in
        // objs are replaced.
        lock (this)
        {
            DeleteSomeFilePaperEmail(path, name, objs);
            WriteFileMultLineNoCheckPaperEmail(path, name, objs);
        }
    }

    /// <summary>
    /// 不判断MAX直接写入
    /// </summary>
    /// <param name="path"></param>
    /// <param name="name"></param>
    /// <param name="objs"></param>
    public void WriteFileMultLineNoCheck(string path, string name, List<JSONNode> objs)
    {
        // Always starts a new array and overwrites the file, with the same object format as the
        // appending writer and no trimming.
        lock (this)
        {
            bool firstFlg = true;

            StreamWriter sw = new StreamWriter(path + name);
            //写文件逻辑

            sw.Write("[");


            for (int i = 0; i < objs.Count; i++)
            {
                if (firstFlg)
                {
                    sw.Write("{");
                    firstFlg = false;
                }
                else
                {
                    sw.Write(",{");
                }

                if (objs[i].HasField("index_id"))
                {
                    int index_id = objs[i].GetField("index_id").n;
                    sw.Write("\"index_id\":" + index_id);
                }
                if (objs[i].HasField("user_id"))
                {
                    int m_SendUserID = objs[i].GetField("user_id").n;
                    sw.Write(",\"m_SendUserID\":" + m_SendUserID);
                }
                if (objs[i].HasField("nick_name"))
                {
                    string name_i = objs[i].GetField("nick_name").str;
                    sw.Write(",\"nick_name\":\"" + EscapeJson(name_i) + "\"");
                }
                if (objs[i].HasField("avatar_id"))
                {
                    int avatar_id = objs[i].GetField("avatar_id").n;
                    sw.Write(",\"avatar_id\":" + avatar_id);
                }
                if (objs[i].HasField("content"))
                {
                    string m_Content = objs[i].GetField("content").str;
                    sw.Write(",\"m_Content\":\"" + EscapeJson(m_Content) + "\"");
                }
                if (objs[i].HasField("send_time"))
                {
                    string m_Time1 = objs[i].GetField("send_time").str;
                    sw.Write(",\"m_Time1\":\"" + m_Time1 + "\"");
                }
                if (objs[i].HasField("send_time2"))
                {
                    string m_Time2 = objs[i].GetField("send_time2").str;
                    sw.Write(",\"m_Time2\":\"" + m_Time2 + "\"");
                }

                sw.Write("}");
            }
            sw.Write("]");
            sw.Close();
            sw.Dispose();
        }


    }

    /// <summary>
    /// Writes exactly the same format as WriteFileMultLineNoCheck.
    /// </summary>
    public void WriteFileMultLineNoCheckPaperEmail(string path, string name, List<JSONNode> objs)
    {
        lock (this)
        {
            bool firstFlg = true;

            StreamWriter sw = new StreamWriter(path + name);
            //写文件逻辑

            sw.Write("[");


            for (int i = 0; i < objs.Count; i++)
            {
                if (firstFlg)
                {
                    sw.Write("{");
                    firstFlg = false;
                }
                else
                {
                    sw.Write(",{");
                }

                if (objs[i].HasField("index_id"))
                {
                    int index_id = objs[i].GetField("index_id").n;
                    sw.Write("\"index_id\":" + index_id);
                }
                if (objs[i].HasField("user_id"))
                {
                    int m_SendUserID = objs[i].GetField("user_id").n;
                    sw.Write(",\"m_SendUserID\":" + m_SendUserID);
                }
                if (objs[i].HasField("nick_name"))
                {
                    string name_i = objs[i].GetField("nick_name").str;
                    sw.Write(",\"nick_name\":\"" + EscapeJson(name_i) + "\"");
                }
                if (objs[i].HasField("avatar_id"))
                {
                    int avatar_id = objs[i].GetField("avatar_id").n;
                    sw.Write(",\"avatar_id\":" + avatar_id);
                }
                if (objs[i].HasField("content"))
                {
                    string m_Content = objs[i].GetField("content").str;
                    sw.Write(",\"m_Content\":\"" + EscapeJson(m_Content) + "\"");
                }
                if (objs[i].HasField("send_time"))
                {
                    string m_Time1 = objs[i].GetField("send_time").str;
                    sw.Write(",\"m_Time1\":\"" + m_Time1 + "\"");
                }
                if (objs[i].HasField("send_time2"))
                {
                    string m_Time2 = objs[i].GetField("send_time2").str;
                    sw.Write(",\"m_Time2\":\"" + m_Time2 + "\"");
                }

                sw.Write("}");
            }
            sw.Write("]");
            sw.Close();
            sw.Dispose();
        }
    }


    /// <summary>
    /// Creates an empty file first when none exists. Lines are joined with no separator, so the
    /// lines "[{" and "}]" read as "[{}]". A file holding only a line break, as CreateFile leaves
    /// it, reads as an empty string, while a file with no characters gives null.
    /// </summary>
    public string LoadFile(string allname)
    {
        lock (this)
        {
            StreamReader sr = null;
            string info = null;
            if (!File.Exists(allname))
            {
                Instance.CreateFile(allname, string.Empty);
            }

            sr = File.OpenText(allname);

            //在循环中用streamreader对象的peek方法读取字符，如果为-1则说明文件没有记录，否则读取记录
            while (sr.Peek() > -1)
            {
                String line = sr.ReadLine();
                info = info + line;
            }

            sr.Close();
            sr.Dispose();
            //最后一定要关闭文件对象
            return info;
        }
    }

    public string LoadFile(string path, string name)
    {
        return LoadFile( path + name );
    }

    public void DeleteFile(string path, string name)
    {
        File.Delete(path + name);
    }

    /// <summary>
    /// File.Replace puts originfile's content in place of destinationfile and keeps the old
    /// destination as originfile plus "backup", which is then deleted; originfile is gone
    /// afterwards.
    /// </summary>
    public void ReplaceFile(string originfile, string destinationfile)
    {
        string mybackupfile = originfile + "backup";
        File.Replace(originfile, destinationfile, mybackupfile);
        File.Delete(mybackupfile);
    }

	#region 删除文件夹
    //删除文件
    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="path">路径:str/str2</param>
    /// <param name="filesName">文件名称</param>
    /// <returns>返回true 操作成功!</returns>
    public bool DeleteFiles(string path, string filesName)
    {       
        // The folder and file name are joined with a backslash; the result is true only when both
        // existed and the delete did not throw, and any exception gives false.
        bool bSucceed = false;
        try
        {
            if ((Directory.Exists(path)) && (File.Exists(path + "\\" + filesName)))
            {
                File.Delete(path + "\\" + filesName);
                bSucceed = true;
            }
        }
        catch(Exception e)
        {           
            return bSucceed;
        }
        return bSucceed;
    }
	#endregion

    /// <summary>
    /// Overwrites the file with one array of dialog objects. msgList is not nested: each element's
    /// ToString text is joined with commas inside brackets, escaped and stored as a quoted string,
    /// so elements A and B become "msgList":"[A,B]". A reader must parse that value a second time.
    /// </summary>
    public void WriteDialogFile(string path, List<JSONNode> objs)
    {

        lock (this)
        {

            bool firstFlg = false;

            StreamWriter sw;
            FileInfo t = new FileInfo(path);
            sw = t.CreateText();

            sw.Write("[");
            firstFlg = true;

            for (int i = 0; i < objs.Count; i++)
            {
                if (firstFlg)
                {
                    sw.Write("{");
                    firstFlg = false;
                }
                else
                {
                    sw.Write(",{");
                }
                if (objs[i].HasField("hasNew"))
                {
                    int hasNew = objs[i].GetField("hasNew").n;
                    sw.Write("\"hasNew\":" + hasNew);
                }
                if (objs[i].HasField("userID"))
                {
                    int userID = objs[i].GetField("userID").n;
                    sw.Write(",\"userID\":" + userID);
                }
                if (objs[i].HasField("roleID"))
                {
                    int roleID = objs[i].GetField("roleID").n;
                    sw.Write(",\"roleID\":" + roleID);
                }
                if (objs[i].HasField("name"))
                {
                    string name = objs[i].GetField("name").str;
                    sw.Write(",\"name\":\"" + EscapeJson(name) + "\"");
                }
                if (objs[i].HasField("msgList"))
                {
                    sw.Write(",\"msgList\":");
                    JSONNode[] listJSONNode = objs[i].GetField("msgList").list.ToArray();
                    sw.Write("\"");
                    string listString = "[";
                    for (int j = 0; j < listJSONNode.Length; j++)
                    {
                        string addString = j == 0 ? listJSONNode[j].ToString() : "," + listJSONNode[j].ToString();
                        listString += addString;
                    }
                    listString += "]";
                    sw.Write(EscapeJson(listString));
                    sw.Write("\"");
                }
                sw.Write("}");
            }

            sw.Write("]");
            sw.Close();
            sw.Dispose();
        }

    }

    /// <summary>
    /// Overwrites the file with an array of message objects holding index, time and text; only text
    /// is escaped.
    /// </summary>
    public void WriteMsgFile(string path, List<JSONNode> objs)
    {

        lock (this)
        {
            bool firstFlg = false;
            StreamWriter sw;
            FileInfo t = new FileInfo(path);
            sw = t.CreateText();

            sw.Write("[");
            firstFlg = true;

            for (int i = 0; i < objs.Count; i++)
            {
                if (firstFlg)
                {
                    sw.Write("{");
                    firstFlg = false;
                }
                else
                {
                    sw.Write(",{");
                }
                if (objs[i].HasField("index"))
                {
                    int index = objs[i].GetField("index").n;
                    sw.Write("\"index\":" + index);
                }

                if (objs[i].HasField("time"))
                {
                    string time = objs[i].GetField("time").str;
                    sw.Write(",\"time\":\"" + time + "\"");
                }
                if (objs[i].HasField("text"))
                {
                    string text = objs[i].GetField("text").str;
                    sw.Write(",\"text\":\"" + EscapeJson(text) + "\"");
                }

                sw.Write("}");
            }

            sw.Write("]");
            sw.Close();
            sw.Dispose();
        }
    }


    /// <summary>
    /// Backslashes are doubled before quotes are escaped, because the other order would double the
    /// backslash added for each quote; e.g. a"b\c becomes a\"b\\c. Null is returned as null, which
    /// the callers' concatenation writes as an empty quoted value.
    /// </summary>
    private static string EscapeJson(string s)
    {
        if (s == null)
        {
            return s;
        }
        return s.Replace("\\", "\\\\").Replace("\"", "\\\"");
    }

    public static FileHelper Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new FileHelper();
            }

            return sInstance;
        }
    }

	
}
