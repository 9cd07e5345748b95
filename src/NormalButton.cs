/*
 * A click expands the list widget on the parent transform and makes the grid move the entries
 * below it.
 */
using UnityEngine;

public class NormalButton : MonoBehaviour
{
    private Transform mWidget;
    private ActivityListWidget mFatherWidget=new ActivityListWidget();

    void Awake()
    {
        mWidget = transform.parent;
				mFatherWidget = mWidget.GetComponent<ActivityListWidget>();
    }

    void OnClick()
    {
        mFatherWidget.ShowPress();
				mFatherWidget.RefreshGrid();
    }
}
