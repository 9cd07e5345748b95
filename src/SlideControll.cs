/*
 * Runs one item icon with a countdown. SetPara stores the item ID, picks the icon sprite from that
 * ID and restarts the TimeCount coroutine. TimeCount updates a digit sprite once per second and
 * deactivates the whole icon object once the count drops below zero. GetItemId lets other code ask
 * which item the icon currently shows.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 道具图标的 挂载脚本
/// </summary>
public class SlideControll : MonoBehaviour
{
    GameObject m_HeadObj;//道具
    int m_iCurrentIndex;
    int m_iProgressNum = 8;
    int m_iItemId;//道具Id
    bool m_bCoroutine;
    GameObject m_Time;//时间

    // Use this for initialization
    void Awake()
    {
        m_HeadObj = transform.Find("Head").gameObject;
        m_Time = transform.Find("Time").gameObject;
    }

    public void SetPara(int iItemId, float fTotalTime)
    {
        m_iItemId = iItemId;
        m_HeadObj.GetComponent<UISprite>().spriteName = GetItemPicById(iItemId);
        // Stopping by name first ends any countdown still running from an earlier SetPara, so a
        // reused icon never runs two timers against the same digit sprite.
        StopCoroutine("TimeCount");
        StartCoroutine("TimeCount", fTotalTime);
    }

    public int GetItemId()
    {
        return m_iItemId;
    }
    /// <summary>
    /// Maps item IDs 0 to 6, 8 and 9 to sprite suffixes 802 to 810. ID 0 and any unlisted ID both
    /// give 810.
    /// </summary>
    public int HuanyuanItenId(int itemId)
    {
        if (itemId == 8)
        {
            return 802;
        }
        else if (itemId == 1)
        {
            return 803;
        }
        else if (itemId == 2)
        {
            return 804;
        }
        else if (itemId == 3)
        {
            return 805;
        }
        else if (itemId == 4)
        {
            return 806;
        }
        else if (itemId == 5)
        {
            return 807;
        }
        else if (itemId == 9)
        {
            return 808;
        }
        else if (itemId == 6)
        {
            return 809;
        }
        else if (itemId == 0)
        {
            return 810;
        }
        return 810;
    }

    string GetItemPicById(int iItemId)
    {
        // Example: item ID 8 gives the sprite name butt_daoju_802.
        return "butt_daoju_" + HuanyuanItenId(iItemId);
    }

    IEnumerator TimeInterval(float TimeInter)
    {
        while (true)
        {
            yield return new WaitForSeconds(TimeInter);
            m_iCurrentIndex++;
            Debug.Log("倒计时" + m_iCurrentIndex);
            if (m_iCurrentIndex == m_iProgressNum)
            {
                m_bCoroutine = false;
                gameObject.SetActive(false);
                break;
            }
        }
    }

    IEnumerator TimeCount(float TimeInter)
    {
        while (TimeInter >= 0)
        {
            if (TimeInter == 1.5f)
            {
                TimeInter = 2f;
            }
            {
            // Shows the remaining seconds rounded up, waits one second, then subtracts one.
            // Example: starting from 3, the sprite shows 3, 2, 1, 0 and the icon hides about four
            // seconds after the start.
            int currentTime = Mathf.CeilToInt(TimeInter);
            // The sprite name is the prefix followed by the count, so a count of 3 gives
            // Xians_text_03.
            m_Time.GetComponent<UISprite>().spriteName = "Xians_text_0" + currentTime.ToString();
            yield return new WaitForSeconds(1f);
            TimeInter--;
            }
        }
        // The icon hides itself here. Unity cannot start a coroutine on an inactive object, so the
        // object must be active again before SetPara starts a new countdown.
        gameObject.SetActive(false);
    }

}
