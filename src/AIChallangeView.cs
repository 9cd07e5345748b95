/*
 * Holds inspector references for the player's own icon, name, score and a scroll view. Its
 * lifecycle methods are empty.
 */
using UnityEngine;
using MyNet;

public class AIChallangeView : MonoBehaviour
{
    public UISprite selfHeadIcon;
    public UILabel selfNickName;
    public UILabel selfScore;
    public UIScrollView scrollView;

    // Use this for initialization
    void Start ()
    {
        
    }

    void OnEnable()
    {
        
    }
}
