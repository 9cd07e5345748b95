 /*
  * Finds the "Rewards", "Reward" and "TitleLabel" children of its object on Awake, and the static
  * Instance then returns whichever copy awoke last.
  */
 using UnityEngine;

public class ActivityChongzhiNodeRoot : MonoBehaviour
{
		public Transform mRewards;
		public Transform mTitleLabel;
		public Transform mReward;

		private static ActivityChongzhiNodeRoot sInstance;

		public static ActivityChongzhiNodeRoot Instance
		{
				get{ return sInstance; }
		}

		void Awake()
		{
				mRewards = transform.FindChild ("Rewards");
				mReward = transform.FindChild ("Reward");
				mTitleLabel = transform.FindChild ("TitleLabel");
				sInstance = this;
		}
}
