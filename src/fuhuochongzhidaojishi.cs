/*
 * Runs a short countdown and exposes it through a static instance set in Awake. ShowInfo starts a
 * once-per-second digit update and a ten-per-second fill update, both measured against one UTC
 * deadline. When the digit count runs out, it calls Helper.OnJieSuan itself. DissInvoke stops both
 * repeats, so a caller that cancels first prevents that call.
 */
using System;
using UnityEngine;

public class fuhuochongzhidaojishi : MonoBehaviour
{
    public static fuhuochongzhidaojishi instance;
    public UILabel lbTime;

    public UISprite leftSpt;
    public UILabel lbFen;

    public UISprite ImgTime;

    private DateTime Dtime;
    bool bShowLeft;
    int lefttime = 6;

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        ShowInfo();  
    }

    // Update is called once per frame
    void Update()
    {
       

      
      
    }
    public void ShowInfo()
    {
        
        
          InvokeRepeating("ShowTimeLeft", 1, 1);
          InvokeRepeating("ShowSpriteLeft", 1, 0.1f);
          // The deadline is lefttime-1 seconds out (5 s) while the repeats first fire after 1 s,
          // so the first digit shown is about 4.
          Dtime = DateTime.UtcNow.AddSeconds(lefttime-1);
    }

    public void ShowTimeLeft()
    {

        System.TimeSpan spanTime = Dtime - DateTime.UtcNow;
        // Convert.ToInt32 rounds to nearest, so 3.6 seconds left shows 4; at 1.0 or less the else
        // branch ends the count.
        int intTime = Convert.ToInt32(spanTime.TotalSeconds);
        if (spanTime.TotalSeconds > 1)
        {
            lbTime.text = intTime.ToString();
            lbTime.gameObject.SetActive(false);
            ImgTime.spriteName = "Wuj_text_0" + intTime.ToString();
        }
        else
        {
            lbTime.text = "1";
            ImgTime.spriteName = "Wuj_text_01";
            Helper.OnJieSuan();
            CancelInvoke("ShowTimeLeft");
        }
    }

    public void DissInvoke()
    {
        CancelInvoke("ShowTimeLeft");
        CancelInvoke("ShowSpriteLeft");
    }

    void ShowSpriteLeft()
    {
        System.TimeSpan spanTime = Dtime - DateTime.UtcNow;
        if (spanTime.TotalSeconds > 0)
        {
            // Fill runs from about 5/6 down to 0, because the deadline is five seconds out but the
            // divisor is lefttime, six.
            leftSpt.fillAmount = (float)spanTime.TotalSeconds/ lefttime;
        }
        else
        {
            leftSpt.fillAmount = 0.0f;
            if (this == null)
            {
                return;
            }
            CancelInvoke("ShowSpriteLeft");
        }
    }

    public Transform Find(string path, Transform parentTran = null)
    {
        if (parentTran == null)
        {
            parentTran = transform;
        }
        return parentTran.FindChild(path);
    }
    public T Find<T>(string path, Transform parentTran = null) where T : MonoBehaviour
    {
        Transform tran = Find(path, parentTran);
        if (tran != null)
        {
            return tran.GetComponent<T>();
        }

        return null;
    }
}
