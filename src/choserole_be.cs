/*
 * Shop screen for choosing and buying one of five roles. Each click handler hides all previews,
 * resets button scales, shows role N under ROLEpOS and enlarges button N by SS. setRole then
 * either selects an owned role through ButtonM or shows the unlock button with its price. BuyROle
 * pays from the coin store and marks the current role owned and selected. Closed asks ButtonM to
 * show the saved role in the lobby.
 */
using UnityEngine;
using UnityEngine.UI;
public class choserole_be : MonoBehaviour {
    public GameObject R1, R2, R3, R4, R5, B1, B2, B3, B4, B5, Shop;
    public Transform ROLEpOS;public Vector3 p1, p2, p3, p4, p5;
    /// <summary>
    /// Indexed by role id minus one, so role 1 is free and role 5 costs 40.
    /// </summary>
    public int[] roleprice = new int[5] { 0, 10, 20, 30, 40 };
    public int curroleid;
    public GameObject unlOCK_btn;
    public Text BuyCoin, HaveCoin;
    void settrue(GameObject R11)
    {
        {
            R11.transform.parent = ROLEpOS;
            R11.gameObject.SetActive(true);
            R11.transform.localPosition = Vector3.zero;
            R11.transform.localScale = Vector3.one;
            R11.transform.localEulerAngles= Vector3.zero;
        }
    }
    void Initdata()
    {
        HaveCoin.text = MM_DATA.GetCoinData().ToString();
        unlOCK_btn.SetActive(false);
    } 
    /// <summary>
    /// Shows role 1 without calling setRole, so curroleid keeps its previous value until a role
    /// button is clicked.
    /// </summary>
    public void StartShop() {
        Initdata();
        Shop.SetActive(true); Reset();
        settrue(R1);
    }



    bool GetRolebuyinfo(int idx)
    {
     return    ButtonM.Instance.GetRoleIdBUY (idx)==1;
    }
    /// <summary>
    /// An owned role is selected and saved at once. For an unowned role only the unlock button and
    /// price appear, and the saved selection stays.
    /// </summary>
    void SerroleINfo(int idx)
    {
        if (GetRolebuyinfo(idx))
        {
            unlOCK_btn.SetActive(false);
            ButtonM.Instance.SetRoleId(idx);
        }else
        {
            unlOCK_btn.SetActive(true);
            BuyCoin.text = roleprice[idx - 1].ToString();
        }
    }
    public void BuyROle()
    {
        int idx = curroleid;
        // With too few coins nothing changes. Otherwise the price is deducted first: 25 coins
        // buying role 3 at 20 leaves 5.
        if (MM_DATA.GetCoinData()>= roleprice[idx - 1])
        {
            MM_DATA.addCoin(- roleprice[idx - 1]);
        }else
        {
            return;
        }
        ButtonM.Instance.SetRoleIdBUY(idx);
        ButtonM.Instance.SetRoleId(idx);
        // Refreshes the coin label and hides the unlock button now that the role is owned.
        Initdata();
    }

    void Reset()
    {        
        R1.gameObject.SetActive(false);
        R2.gameObject.SetActive(false);
        R3.gameObject.SetActive(false);
        R4.gameObject.SetActive(false);
        R5.gameObject.SetActive(false);
    B1.gameObject.transform.localScale = new Vector3(1, 1,1);
        B2.gameObject.transform.localScale = new Vector3(1, 1,1);
        B3.gameObject.transform.localScale = new Vector3(1, 1,1);
        B4.gameObject.transform.localScale = new Vector3(1, 1,1);
        B5.gameObject.transform.localScale = new Vector3(1, 1,1);
    }
    void setRole(int idx)
    {
        SerroleINfo(idx);
        curroleid = idx;
    }
    /// <summary>
    /// Scale for the selected button's x and y; z stays 1.
    /// </summary>
    public float SS = 1.2f;
    public void click1()
    {
        Reset();
        settrue(R1); setRole(1);
        B1.gameObject.transform.localScale = new Vector3(SS, SS,1);
    }
    public void click2() {
        Reset(); settrue(R2); setRole(2);
        B2.gameObject.transform.localScale = new Vector3(SS, SS, 1);
    }
    public void click3()
    {
        Reset();
        settrue(R3); setRole(3);
        B3.gameObject.transform.localScale = new Vector3(SS, SS, 1);
    }
    public void click4()
    {
        Reset();
        settrue(R4);setRole(4);
        B4.gameObject.transform.localScale = new Vector3(SS, SS, 1);
    }
    public void click5()
    {
        Reset();
        settrue(R5); setRole(5);
        B5.gameObject.transform.localScale = new Vector3(SS, SS, 1);
    }
    public float po = 24;
    /// <summary>
    /// The lobby shows whichever role is saved, which may differ from the last role previewed here.
    /// </summary>
    public void Closed() { ButtonM.Instance.showdatingrole();
        Shop.SetActive(false);
    }
}
