/*
 * Shows a tip label over a background. HideThis(t) waits t seconds, then fades both from alpha 1
 * to 0 over one second, with iTween calling OnUpdateItween. Half a second into the fade it asks
 * NoticeWindowsController to hide tip Tags, unless Tags is -1. HideThis() stops that coroutine and
 * hides at once.
 */
using UnityEngine;
using System.Collections;

public class UITips : MonoBehaviour
{
    private GameObject BackGround;
    private GameObject Tips;
    public int Tags = -1;

    public static UITips Instance { get; set; }

    private void Awake()
    {
        Tips = transform.FindChild("GameObject").FindChild("Tips").gameObject;
        BackGround = transform.FindChild("GameObject").FindChild("BackGround").gameObject;
        Instance = this;
    }

    void OnEnable()
    {
    }

    public void SetTips(string s)
    {
        Tips.GetComponent<UILabel>().text = s;
    }

    public void HideThis(float t)
    {
        // StopAllCoroutines in HideThis() cancels a pending fade started here.
        StartCoroutine("Hide", t);
    }

    IEnumerator Hide(float t)
    {
        yield return new WaitForSeconds(t);

        Hashtable args = new Hashtable();
        args.Add("from", 1.0f);
        args.Add("to", 0.0f);
        args.Add("time", 1.0f);
        args.Add("looptype", iTween.LoopType.none);
        args.Add("onupdate", "OnUpdateItween");

        iTween.ValueTo(this.gameObject, args);

        yield return new WaitForSeconds(0.5f);

        if (Tags > -1)
        {
            NoticeWindowsController.Instance.HideTips(Tags);
        }
    }

    public void HideThis()
    {
        StopAllCoroutines();
        // Unlike the timed path, Tags is passed even when it is -1.
        NoticeWindowsController.Instance.HideTips(Tags);
    }


    void OnUpdateItween(float value)
    {
        BackGround.GetComponent<UISprite>().alpha = value;
        Tips.GetComponent<UILabel>().alpha = value;
    }
}
