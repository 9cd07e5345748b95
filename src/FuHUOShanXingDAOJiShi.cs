/*
 * Revive countdown that shows a digit sprite and a radial fill. It starts each time the object is
 * enabled and calls ButtonM.Instance.CancleHuofu once time runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class FuHUOShanXingDAOJiShi : MonoBehaviour
{
    public static FuHUOShanXingDAOJiShi instance;
    public List<Sprite> nums;
    public Image leftSpt;
    public Image ImgTime;
    public Image baseimg;
    DateTime Dtime;
    bool bShowLeft;
    int lefttime = 7;
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        // ShowInfo reads lefttime before it is reset, so the deadline uses the current value. With
        // 7, the deadline is now plus 6 seconds.
        ShowInfo();
        lefttime = 7;
        baseimg.enabled = true;
        bShowLeft = false;
        // nums needs at least 7 sprites, because index 6 is the starting digit.
        ImgTime.sprite = nums[6];
        leftSpt.fillAmount = 1;
    }
    public void ShowInfo()
    {
        InvokeRepeating("ShowTimeLeft", 1, 1f);
        InvokeRepeating("ShowSpriteLeft", 1, 0.1f);
        // Both repeats start after a 1 s delay and measure against this one deadline.
        Dtime = System.DateTime.UtcNow.AddSeconds(lefttime - 1);
    }
    public void ShowTimeLeft()
    {
        TimeSpan cha = Dtime - System.DateTime.UtcNow;
        // Convert.ToInt32 rounds to the nearest whole number. For example, 4.6 s left gives
        // nums[5].
        int secLeft = Convert.ToInt32(cha.TotalSeconds);
        if (cha.TotalSeconds >= 1)
            ImgTime.sprite = nums[secLeft];
        else
        {
            ImgTime.sprite = nums[0];
            // This method is not cancelled here, so it runs again every second until DissInvoke
            // stops both repeats.
            ButtonM.Instance.CancleHuofu();
        }
        
    }
    public void DissInvoke()
    {
        CancelInvoke("ShowTimeLeft");
        CancelInvoke("ShowSpriteLeft");
    }
    private void ShowSpriteLeft()
    {
        TimeSpan cha = Dtime - System.DateTime.UtcNow;
        if (cha.TotalSeconds > 0)
        {
            // Fill is the remaining time divided by lefttime. For example, 3.5 s left with
            // lefttime 7 gives 0.5.
            leftSpt.fillAmount = (float)cha.TotalSeconds / lefttime;
        }
        else
        {
            leftSpt.fillAmount = 0;
            if (this == null)
            {
                // 控件已销毁
                return;
            }
            CancelInvoke("ShowSpriteLeft");
        }
    }
    /// <summary>
    /// The path is relative to parentTran, or to this object's transform when no parent is given.
    /// </summary>
    public Transform Find(string path, Transform parentTran = null)
    {
        if (parentTran == null)
        {
            parentTran = transform;
        }
        return parentTran.FindChild(path);
    }

    /// <summary>
    /// Returns null when the child is missing, or when it has no component of type T.
    /// </summary>
    public T Find<T>(string path, Transform parentTran = null) where T : MonoBehaviour
    {
        Transform child = Find(path, parentTran);
        if (child != null)
        {
            return child.GetComponent<T>();
        }

        return null;
    }
}
