using UnityEngine;
using System.Collections.Generic;


public class PaperFile
{
    public int index_id;//消息下标
    public int m_SendUserID;//发送者的的ID
    public int avatar_id;
    public string nick_name;
    
    public string m_Content;//发送内容
    public string m_Time1;//发送日期
    public string m_Time2; // 发送时间
}

public class OnePaperId
{
    public int m_nUserID;//用户ID
}

//小纸条二级文件缓存结构
public class PaperMailBag
{
    public int email_index;//编号index
    public int user_id;//发送者的的ID
    public int num; // 长度
    public List<int> email_indexIDs = new List<int>();//消息的 ID
}
