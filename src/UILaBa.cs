/*
 * Lazily created singleton that fetches the LaBa object from UIMgr on first access and moves it
 * between preset local positions. Every setter also activates the object, so calling any of them
 * shows it. SetPositionFarAway keeps it active but pushes it far back along z.
 */
using UnityEngine;

public class UILaBa
{
    private static UILaBa _instance;
    public Vector3 Top;


    public UIScrollMessageView m_LaBaChatList;

    public GameObject laba;
    public GameObject labaControl;


    public UILaBa()
	{



        // Top is the default position, applied here and reused by SetDaTingPosition.
        Top = new Vector3(20, 2100, 0);

        laba = UIMgr.Instance.GetObject(UIMgr.UIType.LaBa);

        // The LaBa object needs at least one child, because its first child becomes labaControl.
        labaControl = laba.transform.GetChild(0).gameObject;
        m_LaBaChatList = laba.GetComponentInChildren<UIScrollMessageView>(true); // the banner's scrolling line
        laba.transform.localPosition = Top;
        laba.SetActive(true);

	}


    public static UILaBa Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UILaBa();
                

            }
            return _instance;
        }
    }


    public void SetDaTingPosition()
    {
        
        laba.transform.localPosition = Top;
       
        laba.SetActive(true);
    }
    public void SetChatPosition()
    {
     
        Vector3 vec=new Vector3(0,320,0);
        laba.transform.localPosition = vec;
    
        
        laba.SetActive(true);
    }

    public void SetDownPosition()
    {
       
        Vector3 vec = new Vector3(0, -2500, 0);
        laba.transform.localPosition = vec;
        laba.SetActive(true);
    }

    public void SetRoomChatPosition()
    {

        Vector3 vec = new Vector3(0, 2000, 0);
        laba.transform.localPosition = vec;
        laba.SetActive(true);    
        
    }
    public void SetPosition(Vector3 vec)
    {
        laba.transform.localPosition = vec;
        laba.SetActive(true);
    }


    public void SetPositionFarAway()
    {
        Vector3 vec = new Vector3(0, 540, -1000000);
        laba.transform.localPosition = vec;
        laba.SetActive(true);
    }




}
