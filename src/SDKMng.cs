/*
 * Fetches the current Android activity through UnityPlayer in Start and forwards share calls to
 * it.
 */
using UnityEngine;


public class SDKMng : MonoBehaviour
{

    static SDKMng sInstance;
    public static SDKMng Instance
    {
        get { return sInstance; }
    }

    AndroidJavaObject activity;

    void Awake()
    {
        sInstance = this;
    }

    void Start()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }


    public void sendmsg_sina()//官网分享
    {
        // Needs Start to have run, because activity is assigned there.
        activity.Call("sendmsg", activity);
    }
    public void setmsg_sina(string sendmessage)
    {
        activity.Call("setmsg", sendmessage);
    }
}
