/*
 * Drives the reward egg. Shaking starts and stops through the Animator, and a click sends a task
 * prize request to the server. The reply stores the coin award and, on success, disables the egg
 * and records the prize as taken.
 */
using UnityEngine;
using MyNet;
using SimpleJSON;

public class eggAnimationControl : MonoBehaviour {

    Animator mAnimator;
    public static eggAnimationControl Instance;

    public bool canShowAward;

    void Awake()
    {
        Instance = this;
        mAnimator = GetComponent<Animator>();
    }
	
	void Start () {
        mAnimator = GetComponent<Animator>();
	}
	
	public void playShakAnimation()
    {
        mAnimator.SetBool("showEggAnimation",true);
        canShowAward = true;
    }

    public void stopShakAnimation()
    {
        mAnimator.SetBool("showEggAnimation",false);
        canShowAward = false;
    }

    /// <summary>
    /// Sends the request only while canShowAward is false, so clicks during the shake are ignored.
    /// </summary>
    void OnClick()
    {
        if(!canShowAward)
            SendMessageGetTaskAward();
    }


    void SendMessageGetTaskAward()
    {
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.task.getPrize",(JSONObject)null);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.task.getPrize", new GameMsgHandler.CustomHandler(ParseTaskAward));
        UIMgr.Instance.ShowNetLoading();
    }

    void ParseTaskAward(int cmd,JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();
        // A reply without a result field keeps -1 and is handled as a failure. The coin value is
        // stored whatever the result.
        int result=-1;
        if (j.HasField("result"))
        {
            result = j.GetField("result").n;
        }

        if(j.HasField("coin"))
        {

            GameMessageMgr.Instance._taskAwardCoint = j.GetField("coin").n;
        }

        if(result==0)
        {
            // Disabling the collider blocks further clicks after a successful claim.
            GetComponent<Collider>().enabled = false;
            stopShakAnimation();
            GameMessageMgr.Instance.isCompelteTask = true;

            //获取成功.
            GameMessageMgr.Instance._taskAwardGet = true;
            GameMessageMgr.Instance.ChangeSetting();
        }
        else
        {
            stopShakAnimation();
        }


        
    }

}
