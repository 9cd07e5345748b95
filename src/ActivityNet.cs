/*
 * Fetches the activity list and activity progress from the server. GetActivityList sends the
 * request and shows the loading indicator. NetParse turns each entry into an ActvivityNetData,
 * hands it to CreateActivity, then distributes and opens the activities and hides the indicator.
 * Progress replies are pushed into the matching task activities.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using System;
using MyNet;

public class ActvivityNetData
{
	/// <summary>
	/// -1 stays in these ids when the server omits the field.
	/// </summary>
	public int acrivity_id =-1;//活动ID
	public int next_id =-1;//下个活动ID，如果有的话
	public int process;//进度，刷新用
	public int count;
	public System.DateTime beginTime;
	public System.DateTime endTime;
}

public class ActivityNet {

	private static ActivityNet sInstance = new ActivityNet();
	public bool RequireSuccess=false;

	private List<ActvivityNetData> mActivityList = new List<ActvivityNetData>();//list for net

	private ActivityNet()
	{	
		GameMsgHandler.Instance.AddCustomHandler("gamelogic.activity.list",NetParse);
		GameMsgHandler.Instance.AddCustomHandler("gamelogic.activity.getProgress",GetProgressCB);
	}
	
	private void NetParse(int cmd, JSONNode j)
	{
		//活动信息
		if(j.HasField("activities"))
		{
			// Fields missing from an entry keep their defaults: ids -1, progress and count 0,
			// times DateTime.MinValue.
			foreach(JSONNode v in j.GetField("activities").list)
			{
				if(v!=null)
				{
					ActvivityNetData temp = new ActvivityNetData();
					if(v.HasField("activity_id"))
					{
						temp.acrivity_id = v.GetField("activity_id").n;
					}
					if(v.HasField("nextID"))
					{
						temp.next_id = v.GetField("nextID").n;
					}
					if(v.HasField("process"))
					{
						temp.process = v.GetField("process").n;
					}
					if(v.HasField("count"))
					{
						temp.count = v.GetField("count").n;
					}
					if(v.HasField("beginTime"))
					{
						string ss = v.GetField("beginTime").str;
						// Convert.ToDateTime parses with the current culture and throws
						// FormatException on text it cannot read.
						temp.beginTime = System.Convert.ToDateTime(v.GetField("beginTime").str);
					}
					if(v.HasField("endTime"))
					{
						temp.endTime = System.Convert.ToDateTime(v.GetField("endTime").str);
					}
					CreateActivity.Instance.CreateActivityList(temp);
				}
			}
		}
		// Runs even when the reply has no "activities" field, so distribution and RequireSuccess
		// follow every list reply.
		CreateActivity.Instance.DistributeActivity();
		RequireSuccess = true;
		UIMgr.Instance.HideNetLoading();
	}


	//发送获取活动进度的request
	public void SendGetProgressMsg(List<int> list)
	{
		JSONObject json = new JSONObject();
		JSONObject activity = new JSONObject();
		// An empty list sends an empty "activities" array.
		for(int i=0;i!=list.Count;i++)
		{
			JSONObject single = new JSONObject();
			single.AddField("activity_id", list[i]);
			activity.Add(single);
		}
		json.AddField("activities", activity);
		SocketClient.Instance.RequestAsyn("gamelogic.activity.getProgress",json);
	}
	
	private void GetProgressCB(int cmd, JSONNode j)
	{
		foreach(JSONNode v in j.GetField("activities").list)
		{
			int id = v.GetField("activity_id").n;
			int progress = v.GetField("process").n;

			if(CreateActivity.Instance.mActivityAllMap.ContainsKey(id))
			{
				ActivityTask a = CreateActivity.Instance.mActivityAllMap[id].activity as ActivityTask;
				// Server progress goes into the task first; the activity then copies it and
				// recomputes mIsComplete.
				a.taskFac.task.UpdateProgress(progress);
				a.UpdateProgress();
			}
			// Called once per entry in the reply, inside the loop.
			UIMgr.Instance.ChangeUI(UIMgr.UIType.Activity, UIMgr.ActionType.ScaleInBack);
		}
		
	}
	
	//获取活动列表
	public void GetActivityList()
    {
		// The list request carries no body.
		SocketClient.Instance.RequestAsyn("gamelogic.activity.list",(JSONObject)null);
		UIMgr.Instance.ShowNetLoading();
	}

	public static ActivityNet Instance
	{
		get
			{
				if(sInstance == null)
				{
					sInstance = new ActivityNet();
				}
				return sInstance;
			}
		
	}
}
