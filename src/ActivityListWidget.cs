/*
 * Drives one entry of the activity list, which has a collapsed "normal" view and an expanded
 * "press" view, both filled from ActivityJsonData by the entry's data index. IniWidget copies the
 * icon, texts and button sprites into both views and picks each button's action from the activity
 * ID range. OnEnable re-runs IniWidget when mIniIndex has changed, switches the buttons to prize
 * claiming once the activity is complete, and refreshes the progress text. ShowNormal and
 * ShowPress swap the views, and RefreshGrid and RecoverGrid ask the parent CustomGrid to move the
 * entries.
 */
using UnityEngine;

public class ActivityListWidget : MonoBehaviour
{
		public int mWidgetIndex=-1;    //控件的序号,该序号与mIniIndex是一致的
		public int mIniIndex=-1;  //当新增一个widget，初始化数据的索引
		public int mSaveIniIndex;
		public int mActivityID;
	
		private Transform mFatherNode;
		private Transform mNormal;
		private Transform mPress;
		public Transform mNormalIcon;
		public Transform mNormalButton;
		public Transform mNormalTitleLabel;
		public Transform mNormalDes;
		public Transform mPressIcon;
		public Transform mPressButton;
		public Transform mPressTitileLabel;
		public Transform mPressDes;
		public Transform mProgressLabel;

	
		void Awake()
		{
			mFatherNode = transform;
			mNormal = mFatherNode.FindChild ("normal");
			mPress = mFatherNode.FindChild ("press");

			mNormalIcon = mNormal.FindChild("Icon");
			mNormalButton = mNormal.FindChild ("button");
			mNormalTitleLabel = mNormal.FindChild ("TitleLabel");
			mNormalDes = mNormal.FindChild ("Des");
			
			mPressIcon = mPress.FindChild ("Icon");
			mPressButton = mPress.FindChild ("button");
			mPressTitileLabel = mPress.FindChild ("TitleLabel");
			mPressDes = mPress.FindChild ("Des");
			mProgressLabel = mPress.FindChild ("Progress");
			// Records the index seen at Awake; when CustomGrid sets mIniIndex after instantiating,
			// the next OnEnable sees a different value and fills the views.
			mSaveIniIndex = mIniIndex;
		}


		void OnEnable()
		{
				// Only a changed index re-initialises the views, so repeated enables leave labels
				// and button types alone.
				if(mIniIndex != mSaveIniIndex)
				{
						IniWidget(mIniIndex);
						mSaveIniIndex = mIniIndex;
				}

				if (CreateActivity.Instance.mActivityFactoryMap.ContainsKey(mActivityID))
				{
						if (CreateActivity.Instance.mActivityFactoryMap[mActivityID].activity.mIsComplete == true)
						{
								ActivityCenterWidgetData activityWidgetData = ActivityJsonData.Instance.mActivityCenterWidgetDataMap[mIniIndex];

								// A completed activity turns both buttons into prize-claim buttons
								// with the finish sprite; nothing here turns them back, so the
								// unfinished look comes only from IniWidget.
								mNormalButton.GetComponent<ActivityWidgetButton>().mButtonType = ActivityWidgetButton.ButtonType.getPrize;
								UIChildController.ButtonChangeSprite(mNormalButton.gameObject, activityWidgetData.finishButton);
								mPressButton.GetComponent<ActivityWidgetButton>().mButtonType = ActivityWidgetButton.ButtonType.getPrize;
								UIChildController.ButtonChangeSprite(mPressButton.gameObject, activityWidgetData.finishButton);
						}
				}
				UpdateProgress();
		}

		public Transform FatherNode
		{
				get{ return mFatherNode; }
		}

		public Transform Normal
		{
				get{ return mNormal; }
		}

		public Transform Press
		{
				get{ return mPress; }
		}

		public Vector3 localPosition
		{
				get{ return mFatherNode.localPosition; }
				set{ mFatherNode.localPosition = value; }
		}

		public void ShowNormal()
		{
				mNormal.gameObject.SetActive (true);
				mPress.gameObject.SetActive (false);
		}

		public void ShowPress()
		{
				mNormal.gameObject.SetActive (false);
				mPress.gameObject.SetActive (true);
		}

		/// <summary>
		/// Shows progress out of total from the activity's mProgress and mValue, e.g. 3 and 10 give
		/// "完成度：3 / 10"; an ID missing from mActivityAllMap leaves the label as it was.
		/// </summary>
		public void UpdateProgress()
		{
				if (CreateActivity.Instance.mActivityAllMap.ContainsKey(mActivityID))
				{
				    int total = CreateActivity.Instance.mActivityAllMap [mActivityID].activity.mValue;
					
                    int progress = CreateActivity.Instance.mActivityAllMap [mActivityID].activity.mProgress;
			
                    mProgressLabel.GetComponent<UILabel>().text = "完成度：" + progress + " / " + total;
                }

		}

		public void IniWidget(int index)
		{
			// For example 69002 / 1000 = 69, so it returns with the widget unfilled, while 69015
			// goes on.
			if(index/1000 == 69 && index != 69015) //雇佣代练的信誉兑换只需一个item
				return;
			ActivityCenterWidgetData activityWidgetData = ActivityJsonData.Instance.mActivityCenterWidgetDataMap[index];

				mActivityID = activityWidgetData.ID;
			
				mNormalIcon.GetComponent<UISprite> ().spriteName = activityWidgetData.icon;
				mNormalTitleLabel.GetComponent<UILabel> ().text = activityWidgetData.name;
				mNormalDes.GetComponent<UILabel> ().text = activityWidgetData.simpleDes;
				ActivityWidgetButton normalButton = mNormalButton.GetComponent<ActivityWidgetButton> ();
				// Picks the action from the ID range: 4xxxx is CDkey inside 41xxx and weibo
				// otherwise, 6xxxx is start_game, 7xxxx is chongzhi. For example 41001 / 10000 = 4
				// and 41001 / 1000 = 41, which gives CDkey; any other range keeps the button's
				// current type.
				switch (mActivityID / 10000)
				{
				case 4:
						if (mActivityID / 1000 == 41)
						{
								normalButton.mButtonType = ActivityWidgetButton.ButtonType.CDkey;
						}
						else
						{
								normalButton.mButtonType = ActivityWidgetButton.ButtonType.weibo;
						}
						break;
					
				case 5:  //限时活动类型暂时不可用
						break;
					
				case 6:
						normalButton.mButtonType = ActivityWidgetButton.ButtonType.start_game;
						break;
					
				case 7:
						normalButton.mButtonType = ActivityWidgetButton.ButtonType.chongzhi;
						break;
					
				default:
						break;
				}
				mNormalButton.GetComponent<UIButton> ().normalSprite = activityWidgetData.unfinishButton;
				mNormalButton.GetComponent<UIButton> ().hoverSprite = activityWidgetData.unfinishButton;
				mNormalButton.GetComponent<UIButton> ().pressedSprite = activityWidgetData.unfinishButton;
			
				mPressIcon.GetComponent<UISprite> ().spriteName = activityWidgetData.icon;
				mPressTitileLabel.GetComponent<UILabel> ().text = activityWidgetData.name;
				mPressDes.GetComponent<UILabel> ().text = string.Format(activityWidgetData.detailDes);
				// The data stores line breaks as a backslash followed by n, which become real
				// newlines here.
				mPressDes.GetComponent<UILabel> ().text = mPressDes.GetComponent<UILabel> ().text.Replace("\\n", "\n");
				
				ActivityWidgetButton pressButton = mPressButton.GetComponent<ActivityWidgetButton> ();
				
				// Applies the same range rules as the normal button, this time to the expanded
				// view.
				switch (mActivityID / 10000)
				{
				case 4:
						if (mActivityID / 1000 == 41)
						{
								pressButton.mButtonType = ActivityWidgetButton.ButtonType.CDkey;
						}
						else
						{
								pressButton.mButtonType = ActivityWidgetButton.ButtonType.weibo;
						}
						break;
					
				case 5:  //限时活动类型暂时不可用
						break;
					
				case 6:
						pressButton.mButtonType = ActivityWidgetButton.ButtonType.start_game;
						break;
					
				case 7:
						pressButton.mButtonType = ActivityWidgetButton.ButtonType.chongzhi;
						break;
					
				default:
						break;
				}

				// Besides the UIButton states, the sprite itself is set, so the press button shows
				// the unfinished sprite at once.
				mPressButton.GetComponent<UISprite>().spriteName = activityWidgetData.unfinishButton;
				mPressButton.GetComponent<UIButton> ().normalSprite = activityWidgetData.unfinishButton;
				mPressButton.GetComponent<UIButton> ().hoverSprite = activityWidgetData.unfinishButton;
				mPressButton.GetComponent<UIButton> ().pressedSprite = activityWidgetData.unfinishButton;
				
			// Only start_game (6xxxx) and chongzhi (7xxxx) entries show a progress label.
			if (mActivityID / 10000 == 6 || mActivityID / 10000 == 7)
				{
						mProgressLabel.gameObject.SetActive (true);
				}
				else
				{
						mProgressLabel.gameObject.SetActive (false);
				}
		}

    /// <summary>
    /// Expands this entry in the parent CustomGrid, pushing later entries down; this widget must be
    /// a direct child of that grid.
    /// </summary>
    public void RefreshGrid()
    {
        transform.parent.GetComponent<CustomGrid>().PressWidgetRank(mWidgetIndex);
    }

    /// <summary>
    /// Restores normal spacing from this entry downward.
    /// </summary>
    public void RecoverGrid()
    {
        transform.parent.GetComponent<CustomGrid>().WidgetsRerank(mWidgetIndex);
    }
}
