/*
 * Root of the activity panel, which switches between the Center and CDkey children. Awake finds
 * the children and registers them with a UIChildController. It then chooses the starting tab from
 * DaTingRootNode's activityShow flag. Each enable shows Center again.
 */
using UnityEngine;

public class ActivityRootNode : MonoBehaviour {

    private static ActivityRootNode sInstance;
    public enum ChildUIType
    {
        Center =0,
        CDkey=1,
    }
    public Transform mCenter;
    public Transform mCDKey;
    public Transform mBackGround;
    public Transform mCloseButton;

    public GameObject mBoxSprite;
    /// <summary>
    /// ChildUIType values are passed as indices to this controller, with Center first and CDkey
    /// second as added in Awake.
    /// </summary>
    UIChildController mRootNodeUI = new UIChildController();
    
    void Awake()
	{
        mCenter = transform.FindChild("Center");
        mCDKey = transform.FindChild("CDkey");
        mBackGround = mCenter.FindChild("background");
        // The background and close button are children of Center, not of the root.
        mCloseButton = mCenter.FindChild("closeButton");

        mRootNodeUI.AddScene(mCenter, mCDKey);
        // Instance is null until this Awake has run.
        sInstance = this;
        if (DaTingRootNode.Instance.activityShow)
        {
            GameObject centerButton = transform.FindChild("Activity center").gameObject;
            centerButton.GetComponent<UIToggle>().startsActive = true;
            // The flag is cleared, so the next panel created without it being set starts on "Game
            // announcements".
            DaTingRootNode.Instance.activityShow = false;
        }
        else
        {
            GameObject centerButton = transform.FindChild("Game announcements").gameObject;
            centerButton.GetComponent<UIToggle>().startsActive = true;
        }
    }

    void OnEnable()
    {
        mRootNodeUI.ShowUI((int)ChildUIType.Center);
        // A z of -100 is set each time the panel is enabled.
        transform.localPosition = new Vector3(0, 0, -100);
    }
    

    public UIChildController RootNodeUI
    {
        get { return mRootNodeUI; }
    }

    public static ActivityRootNode Instance
    {
        get { return sInstance; }
    }


}
