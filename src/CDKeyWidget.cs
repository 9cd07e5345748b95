/*
 * Runs the input panel for redemption codes: it finds the input field and the notice label, checks
 * input locally, and shows notices that CDKeyNet picks from server replies. Enabling the panel
 * clears the notice, and Instance is the panel that awoke last.
 */
using UnityEngine;

public class CDKeyWidget : MonoBehaviour
{
		public enum InputNotice
		{
				noting,
				isNone,
				isNotCount,
				noExsit,
				hasBeenUsed,
				overdue,
				hasBeenReceived
		}
		private static CDKeyWidget sInstance;

		public Transform mInput;

		public static CDKeyWidget Instance
		{
				get{ return sInstance; }
		}

		public Transform mNoticeLabel;

	void Awake()
	{
		mInput = transform.FindChild ("CDkeyInput");
		mNoticeLabel = transform.FindChild ("NoticeLabel");
		sInstance = this;
	}

		void OnEnable()
		{
				SetNoticeLabel (InputNotice.noting);
		}

		/// <summary>
		/// Returns true only for a non-empty code of exactly 16 characters, e.g. 15 characters
		/// shows the not-16 notice; whether a code exists, was used or expired comes back through
		/// CDKeyNet.
		/// </summary>
		public bool LocalCheckInput()
		{
				string CDkey;
				CDkey = mInput.GetComponent<UIInput> ().value;
				
				if (CDkey == string.Empty)
				{
						SetNoticeLabel (InputNotice.isNone);
						return false;
				}
				else
				{
						if (CDkey.Length != 16)
						{
								SetNoticeLabel (InputNotice.isNotCount);
								return false;
						}
				}
				
				SetNoticeLabel (InputNotice.noting);
				return true;
		}
		
	public void SetNoticeLabel(InputNotice notice)
	{
			string noting = string.Empty;
			string none = "请输入兑换码！";
			string notCount = "您输入的兑换码不是16位！";
			string noExsit = "兑换码不存在！";
			string beenUsed ="兑换码已经被使用！";
			string overdue ="兑换码已过期！";
			string hasBeenReceived ="您已使用过同类型的兑换码！";
			
			UILabel Notice = mNoticeLabel.GetComponent<UILabel>();
			
			switch (notice)
			{
				case InputNotice.noting:
						Notice.text = noting;
					break;
					
				case InputNotice.isNone: //未输入
						Notice.text = none;
					break;
					
				case InputNotice.isNotCount: // 输入的CDKey长度不位16位
					Notice.text = notCount;
					break;
					
				case InputNotice.noExsit: // 输入的CDkey在数据库内不存在
					Notice.text = noExsit; 
					break;
					
				case InputNotice.hasBeenUsed: // 输入的CDKey 已经被使用过了
					Notice.text = beenUsed;
					break;
					
				case InputNotice.overdue: //输入的CDkey已经过期了
					Notice.text = overdue;
					break;

				case InputNotice.hasBeenReceived: //输入的CDkey已经领取過一次
					Notice.text = hasBeenReceived;
					break;
				default:
					break;
			}
			
			// Turning the label off and on again fires its OnDisable and OnEnable on every call,
			// even when the text is unchanged.
			mNoticeLabel.gameObject.SetActive(false);
			mNoticeLabel.gameObject.SetActive(true);
			
	}
}
