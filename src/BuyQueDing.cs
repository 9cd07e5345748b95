/*
 * On click, deactivates whichever of the first two assigned objects are set, then has
 * JiaoSeAllUI's shared instance play its particle.
 */
using UnityEngine;
 
public class BuyQueDing : MonoBehaviour
{
    public GameObject HideObj1;
    public GameObject HideObj2;
    public GameObject HideObj3;

    public GameObject ShowObj;

    void OnClick()
    {      
        if (HideObj1 != null)
        {
            HideObj1.SetActive(false);
        }
        if (HideObj2 != null)
        {
            HideObj2.SetActive(false);
        }
        JiaoSeAllUI.Instance.PlayParticle();
    }
}
