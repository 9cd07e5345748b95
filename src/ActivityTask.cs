/*
 * Activity backed by a task object from CreateTask, which holds the live progress and the target
 * value.
 */
using UnityEngine;

public class ActivityTask : ActivityBase {

	public TaskFactory taskFac;
	public ActivityTask(ActvivityNetData d):base(d)
	{
		// The task is built from the id and server progress; its value becomes the completion
		// target.
		taskFac = CreateTask.Instance.ParseActivityTask(mID, mProgress);
		mValue = taskFac.task.value;
	}

	public override void ActivityOpen ()
	{
		base.ActivityOpen ();
		
	}
	public override void ActivityClose ()
	{
		base.ActivityClose ();
	}

	public override void UpdateProgress ()
	{
		// Once complete, progress is no longer copied. Example: if ActivityClose resets mProgress
		// to 0, then 0 < mValue clears mIsComplete, and later calls copy again.
		if(!mIsComplete&&mProgress != taskFac.task.progress)
		{
			mProgress = taskFac.task.progress;
		}
		if(mProgress >= mValue)
		{
			mIsComplete = true;
		}
		else
		{
			mIsComplete = false;
		}
	}
}
