/*
 * Button handlers that open the outfit page or return to the role page.
 */
using UnityEngine;

public class HuanZhuangClick : MonoBehaviour {

    public void Click()
    {
        ChangeToCloth.Instance.ShowCloth();
    }

    public void CloseHuanZhuang()
    {
        ChangeToCloth.Instance.ChangeToJueSeAll();
    }

}
