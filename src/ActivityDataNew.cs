/*
 * Plain containers that the network parser fills: the result and item lists of a prize or code
 * reply, one entry of the activity list, and the announcement text.
 */
using System.Security.Cryptography;
using UnityEngine;
using System.Collections.Generic;

//活动领取
public class ActivityAwardDataNew
{
    public int _result;
    public List<int> _itemsIds = new List<int>();
    public List<int> _counts = new List<int>();
	/// <summary>
	/// Error text shown by the code dialog; it is set only when _result is nonzero.
	/// </summary>
	public string _keyIsNotRight = string.Empty;
}

//活动数据
public class ActivityDataNew
{
    public int _activityId;
    public int _buttonType;
    /// <summary>
    /// Server type, counted from one. The UI subtracts one to get an ActivityType, so 8 maps to
    /// CDKey.
    /// </summary>
    public int _type;
    public System.DateTime _beginTime;
    public System.DateTime _endTime;
    /// <summary>
    /// A value of 1 means the prize can be claimed, and the row shows the claim button.
    /// </summary>
    public int _state;
    public int _process;
    public int _result;

    public string _title = string.Empty;
    public string _time = string.Empty;
    public string _describe = string.Empty;
}

//公告数据
public class AnnoutcedDataNew
{
    public System.DateTime _beginTime;
    public System.DateTime _endTime;
    public string _title = string.Empty;
    public string _content = string.Empty;
}
