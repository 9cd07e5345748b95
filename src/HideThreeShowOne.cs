/// <summary>
///  隐藏三个显示一个
/// </summary>
using UnityEngine;

public class HideThreeShowOne : MonoBehaviour {

    public GameObject HideObj1;
    public GameObject HideObj2;
    public GameObject HideObj3;
    public GameObject Showobj;

    /// <summary>
    /// Deactivates the three hide targets and activates Showobj. Any unassigned field is skipped,
    /// so fewer than three hide targets may be set.
    /// </summary>
    public void Show()
    {
        if (HideObj1 != null)
        {
            HideObj1.SetActive(false);
        }
        if (HideObj2 != null)
        {
            HideObj2.SetActive(false);
        }
        if (HideObj3 != null)
        {
            HideObj3.SetActive(false);
        }
        if (Showobj != null)
        {
            Showobj.SetActive(true);
        }
    }
}
