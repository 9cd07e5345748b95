/*
 * Turns one server entry into the matching ActivityBase subclass, chosen by the entry's id divided
 * by 10000. Example: id 70003 / 10000 = 7, so an ActivityChongzhiTask is built.
 */
using UnityEngine;

public class ActivityFactory {

	/// <summary>
	/// These values must equal the leading part of activity ids (id / 10000), since every type
	/// check in the activity code compares against them.
	/// </summary>
	public enum ActivityType
	{
		login = 1,
		signin = 2,
        chongzhiGift = 3,
		attention = 4,
		buff = 5,
        task = 6,
        chongzhiTask = 7,
	}
	public ActivityBase activity;
	public ActivityFactory(ActvivityNetData d)
	{
		CreateActivity(d);
	}
	
	void CreateActivity(ActvivityNetData d)
	{
		// An id whose type has no case leaves activity null.
		switch (d.acrivity_id /10000)
		{
			case (int)ActivityType.login:
			{
				activity = new ActivityLogIn(d);
			}break;
			case (int)ActivityType.signin:
			{
				activity = new ActivitySignIn(d);
			}break;
			case (int)ActivityType.chongzhiGift:
				{
					activity = new ActivityChongzhiGift(d);
				}break;
			case (int)ActivityType.task:
			{
				activity = new ActivityTask(d);
			}break;
			case (int)ActivityType.buff:
			{
				activity = new ActivityBuff(d);
			}break;
            case (int)ActivityType.chongzhiTask:
                {
                    activity = new ActivityChongzhiTask(d);
                }break;
			case (int)ActivityType.attention:
			{
				activity = new ActivityAttention(d);
			}break;
		}
	}
}
