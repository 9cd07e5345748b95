using UnityEngine;

/// <summary>
/// A click collapses the list widget on the parent transform and restores normal grid spacing from
/// that entry down.
/// </summary>
public class PressButton : MonoBehaviour
{
    private Transform mWidget;
    private ActivityListWidget mFatherWidget = new ActivityListWidget();

    void Awake()
    {
        mWidget = transform.parent;
        mFatherWidget = mWidget.GetComponent<ActivityListWidget>();
    }

    void OnClick()
    {
        mFatherWidget.ShowNormal();
		mFatherWidget.RecoverGrid();
    }
}
