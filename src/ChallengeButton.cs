using UnityEngine;

public class ChallengeButton : MonoBehaviour
{
		public GameObject m_obj;

		public void StartChallenge ()
		{
				int iScore = m_obj.GetComponent<ChallengeItem> ().m_maxScore;
				int iUserId = m_obj.GetComponent<ChallengeItem> ().m_user_id;
				Helper.StartAIChallange(iUserId);
		}
}
