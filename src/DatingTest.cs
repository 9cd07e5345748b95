/*
 * On click it asks UIMgr for the reward panel and shows activity reward 10001. It also holds a
 * coroutine that shows three tips 0.2 seconds apart, and three methods that each log a fixed line.
 */
using UnityEngine;
using System.Collections;

public class DatingTest : MonoBehaviour {

    public int i;

    void OnClick()
    {
        UIMgr.Instance.GetPanel(UIMgr.UIType.RewardPanel);
        ActivityRewardPanel.Instance.ShowReward(10001);    
    }

    IEnumerator Click()
    {
        NoticeWindowsController.Instance.ShowTips("test1!");
        yield return new WaitForSeconds(0.2f);
        NoticeWindowsController.Instance.ShowTips("test2!");
        yield return new WaitForSeconds(0.2f);
        NoticeWindowsController.Instance.ShowTips("test3!");
    }

    void test1()
    {
        Debug.Log("this is test1!");
    }

    void test2()
    {
        Debug.Log("this is test2!");
    }

    void test3()
    {
        Debug.Log("this is test3!");
    }




}
