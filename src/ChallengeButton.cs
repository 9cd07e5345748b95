using UnityEngine;

public class ChallengeButton : MonoBehaviour
{
		public GameObject m_obj;

		public void StartChallenge ()
		{
				int iScore = m_obj.GetComponent<ChallengeItem> ().m_maxScore;
				int iUserId = m_obj.GetComponent<ChallengeItem> ().m_user_id;
				ChallengeController.Instance.SetType(iScore, iUserId);    // the rival's score and id, read by the result
				Helper.StartAIChallange(iUserId);
		}
}
