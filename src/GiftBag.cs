/*
 * Gift bag window that wires its buttons in Start and steps through a chain of panels. Receive
 * sends a getPrize request and shows Fly; FlySure moves on to Diamond, DiamondSure to Money, and
 * MoneySure marks the gift received, hides the gift entry on DaTingRootNode and closes the window.
 * Buy opens the diamond view through MoneyControl and closes; Sure and Exit close. Buy or Receive
 * is offered depending on whether the main player has bought the gift. StartGameCtrl, which also
 * lives here, only caches its own GameObject.
 */
using UnityEngine;

public class GiftBag : MonoBehaviour
{
    public GameObject Buy;

    public GameObject UISure;

    public GameObject Sure;

    public GameObject BK;

    public GameObject Exit;

    public GameObject Fly;
    public GameObject FlySure;

    public GameObject Diamond;
    public GameObject DiamondSure;

    public GameObject Money;
    public GameObject MoneySure;
    public GameObject Receive;
    void Start()
    {
        UIEventListener.Get(Buy).onClick = BuyCB;
        UIEventListener.Get(Sure).onClick = SureCB;
        UIEventListener.Get(Exit).onClick = ExitCB;
        UIEventListener.Get(FlySure).onClick = FlyCB;
        UIEventListener.Get(DiamondSure).onClick = DiamondCB;
        UIEventListener.Get(MoneySure).onClick = MoneyCB;
        UIEventListener.Get(Receive).onClick = ReceiveSureCB;
        // Start resets the window: the confirm and reward panels are hidden and the background is
        // shown.
        UISure.SetActive(false);
        BK.SetActive(true);
        Fly.SetActive(false);
        Diamond.SetActive(false);
        Money.SetActive(false);
        if (Player.MainPlayer.isHaveBuyGift)
        {
            Buy.SetActive(false);
            Receive.SetActive(true);
        }
        else
        {
            Buy.SetActive(true);
            Receive.SetActive(false);
        }
    }


    void BuyCB(GameObject o)
    {
        if (UISure)
        {
            MoneyControl.Instance.SetDiamondShow();
            UIMgr.Instance.HideUI(UIMgr.UIType.GiftBag);
        }
        if (BK)
        {
            BK.SetActive(false);
        }
    }
    void SureCB(GameObject o)
    {
        if (Sure)
        {
            UISure.SetActive(false);
            UIMgr.Instance.HideUI(UIMgr.UIType.GiftBag);
        }
    }

    void ExitCB(GameObject o)
    {
        UISure.SetActive(false);
        UIMgr.Instance.HideUI(UIMgr.UIType.GiftBag);
    }
    void Update()
    {

    }

    /// <summary>
    /// Each confirm button hides its own panel and shows the next one, so the reward panels appear
    /// in the order Fly, Diamond, Money.
    /// </summary>
    void FlyCB(GameObject o)
    {
        if (Diamond)
        {
            Fly.SetActive(false);
            Diamond.SetActive(true);
        }
    }

    void DiamondCB(GameObject o)
    {
        if (Money)
        {
            Diamond.SetActive(false);
            Money.SetActive(true);
        }
    }

    void MoneyCB(GameObject o)
    {
        Money.SetActive(false);
        // Setting isHaveRecive is what keeps DaTingRootNode from showing the gift entry again on
        // its next Start.
        Player.MainPlayer.isHaveRecive = true;
        DaTingRootNode.Instance.SetHide();
        UIMgr.Instance.HideUI(UIMgr.UIType.GiftBag);
    }

    void ReceiveSureCB(GameObject o)
    {
        // The request carries the first-gift activity id from ActivityNetNew, and the network
        // loading indicator is shown right after it is sent.
        JSONObject jsondata = new JSONObject();
        jsondata.AddField("activity_id",ActivityNetNew.Instance.GetFirstGiftID());

        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.activity.getPrize", jsondata);
        UIMgr.Instance.ShowNetLoading();
        if (Fly)
        {
            Fly.SetActive(true);
            BK.SetActive(false);
        }
    }

}

public class StartGameCtrl : MonoBehaviour
{
    private const int m_ContuniueTime = 3;
    private float m_time;
    GameObject m_obj;
    void Start()
    {
        m_obj = gameObject;

    }

    void Update()
    {

    }
}
