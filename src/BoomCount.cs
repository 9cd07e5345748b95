/*
 * Shows a countdown number over the main player's head. SetCountPara stores the remaining seconds
 * and shows or hides the CountPic child. While that child is active, LateUpdate moves it above the
 * player each frame and sets the button sprite to the remaining seconds rounded up. CountTime is a
 * coroutine that subtracts frame time until zero and then hides the child. StopCountTime sends the
 * remaining time minus one through FightGameController, hides the counter and asks
 * ProcessItemFightData to stop showing the bomb.
 */
using UnityEngine;
using System.Collections;

public class BoomCount : MonoBehaviour
{

    /// <summary>
    /// Seconds left; SetCountPara sets it and CountTime lowers it by frame time.
    /// </summary>
    private float m_fLeftTime;
    private GameObject m_CountObj;
    private UIButton m_NumShowBtn;
    private int m_iStartingUserId;

    public void SetCountPara(int iUserId, float fAllTime)
    {
        m_iStartingUserId = iUserId;
        m_fLeftTime = fAllTime;
        showCountTime();
    }

    void showCountTime()
    {
        // Only exact zero hides the counter; any other value, including a negative one, shows it.
        if (m_fLeftTime == 0)
        {
            m_CountObj.SetActive(false);
            return;
        }
        m_CountObj.SetActive(true);
    }

    void LateUpdate()
    {
        if (m_CountObj.activeSelf)
        {
            Transform MineTran = MainPlayerController.Instance.PlayerObject.transform;
            // Places this object at the screen position of a point 2 units above the player's
            // origin, in the player's local space.
            Vector3 DesPos = MineTran.TransformPoint(new Vector3(0f, 2f, 0f));
            transform.position = UICamera.currentCamera.WorldToScreenPoint(DesPos);
            DesPos = MineTran.TransformPoint(new Vector3(0f, 3f, 0f));
            // Projects a point 3 units above the player with the main camera, zeroes depth, then
            // maps it back into UI camera world space so the counter overlays the player on
            // screen.
            Vector3 temp = Camera.main.WorldToScreenPoint(DesPos);
            temp.z = 0;
            temp = UICamera.currentCamera.ScreenToWorldPoint(temp);
            temp.z = 0;
            m_CountObj.transform.position = temp;
            m_CountObj.transform.localScale = new Vector3(1f, 1f, 1f);
            // The sprite name is the ceiling of the remaining seconds; for example 2.3 seconds
            // gives "3".
            m_NumShowBtn.normalSprite = "" + Mathf.CeilToInt(m_fLeftTime);
        }
    }
    IEnumerator CountTime()
    {
        float fTemp = 0;
        if (m_fLeftTime > 1)
        {
            m_NumShowBtn.normalSprite = "" + Mathf.CeilToInt(m_fLeftTime);
            m_CountObj.SetActive(true);
        }

        Transform MineTran = MainPlayerController.Instance.PlayerObject.transform;
        Vector3 DesPos = MineTran.TransformPoint(new Vector3(0f, 1.8f, 0f));
        this.transform.position = UICamera.currentCamera.WorldToScreenPoint(DesPos);
        while (true)
        {
            if (m_fLeftTime <= 0)
            {
                m_CountObj.SetActive(false);
                break;
            }
            // The delta is read before the yield and subtracted after it, so each pass removes the
            // length of the frame just waited.
            fTemp = Time.deltaTime;
            yield return 0;
            DesPos = MineTran.TransformPoint(new Vector3(0f, 2.58f, 0f));
            Vector3 temp = Camera.main.WorldToScreenPoint(DesPos);
            temp.z = 0;
            temp = UICamera.currentCamera.ScreenToWorldPoint(temp);
            temp.z = 0;
            m_CountObj.transform.position = temp;
            m_CountObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            m_fLeftTime -= fTemp;
            m_NumShowBtn.normalSprite = "" + Mathf.CeilToInt(m_fLeftTime);
        }
    }

    public void StopCountTime()
    {
        //这是自己看得到的时间，肯定对方真正的时间会比自己的要长一秒
        FightGameController.Instance.SendItemFight(FightGameController.MessageType.FGAME_FIGHT, 0, m_fLeftTime - 1, 0);
        m_CountObj.SetActive(false);
        ProcessItemFightData.Instance.StopShowBomb();
    }

    void Awake()
    {
        // Awake needs a child named CountPic that has a UIButton; the other methods use both
        // without null checks.
        m_CountObj = transform.Find("CountPic").gameObject;
        m_NumShowBtn = m_CountObj.GetComponent<UIButton>();
    }

    void OnDisable()
    {
        // Because the counter is hidden on disable, it stays hidden after re-enabling until
        // SetCountPara shows it again.
        m_CountObj.SetActive(false);
    }
	
	
}
