/*
 * Singleton that places the coin display at preset local positions and activates it.
 * SetDaTingPosition also asks MoneyControl to refresh the amounts.
 */
using UnityEngine;
using MyNet;

    public class UIMoney
    {

    

        private static UIMoney _instance;
        public Vector3 Top;

        public UILabel m_ZhuanShiLabel;
        public UILabel m_JinBiLable;


        GameObject money;


        public UIMoney()
	    {
            // the money bar: the Money view under the UI root, kept for the whole game
            money = UIMgr.Instance.GetObject(UIMgr.UIType.Money);
            m_JinBiLable = money.transform.Find("JinBi").GetComponent<UILabel>();
            m_ZhuanShiLabel = money.transform.Find("ZhuanShi").GetComponent<UILabel>();
         }


    

        public static UIMoney Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UIMoney();


                }
                return _instance;
            }
        }


        
        public void SetDaTingPosition()
        {
            Vector3 vec=new Vector3(0,50,0);
           	money.transform.localPosition = vec;
            
		    money.SetActive(true);
            // Only this setter refreshes the amounts; SetPositionNear moves to the same position
            // without refreshing.
            MoneyControl.Instance.UpdataMoney();
        }


        public void SetTopPosition()
        {
        
		// Top stays the zero vector unless a caller assigns it.
		money.transform.localPosition = Top;
        
        money.SetActive(true);
	    }
        



        public void SetPosition(Vector3 vec)
        {
		    money.transform.localPosition = vec;

            money.SetActive(true);
	    }


        public void SetPositionFarAway()
        {
            Vector3 vec = new Vector3(0, 540, -1000000);
            money.transform.localPosition = vec;
            money.SetActive(true);
        }


        public void SetPositionNear()
        {
             Vector3 vec=new Vector3(0,50,0);
           	money.transform.localPosition = vec;
            
		    money.SetActive(true);
        }
    }
