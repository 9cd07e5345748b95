/*
 * The centring carousel under the role, pet and ride choosers; its children are the items.
 * CenterOn springs the nearest parent UIPanel so that the item comes to the panel's origin (axes
 * its UIScrollView cannot move keep their offset). A newly centred item goes to
 * BeforeSetCenteredObject, becomes centeredObject, then goes to AfterSetCenteredObject. Recenter
 * centres the active child nearest to that origin.
 */
using UnityEngine;

public abstract class ChooseControllerBase : BinderHost
{
    public float springStrength = 8f;

    protected GameObject centeredObject;

    public virtual void BeforeSetCenteredObject(GameObject centeredObject)
    {
    }

    public virtual void AfterSetCenteredObject(GameObject centeredObject)
    {
    }

    public void Recenter()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        Transform closest = null;
        float min = float.MaxValue;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeInHierarchy)
            {
                continue;
            }
            // 离面板父节点原点(没有面板时离本节点原点)的距离
            Vector3 offset = panel != null
                ? panel.cachedTransform.localPosition + panel.cachedTransform.InverseTransformPoint(child.position)
                : child.localPosition;
            if (offset.sqrMagnitude < min)
            {
                min = offset.sqrMagnitude;
                closest = child;
            }
        }
        if (closest != null)
        {
            CenterOn(closest);
        }
    }

    public void CenterOn(Transform target)
    {
        if (target == null)
        {
            return;
        }

        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel != null)
        {
            Vector3 pos = -panel.cachedTransform.InverseTransformPoint(target.position);
            UIScrollView scrollView = panel.GetComponent<UIScrollView>();
            if (scrollView != null)
            {
                if (!scrollView.canMoveHorizontally)
                    pos.x = panel.cachedTransform.localPosition.x;
                if (!scrollView.canMoveVertically)
                    pos.y = panel.cachedTransform.localPosition.y;
            }
            pos.z = panel.cachedTransform.localPosition.z;
            SpringPanel.Begin(panel.cachedGameObject, pos, springStrength);
        }

        GameObject go = target.gameObject;
        if (centeredObject != go)
        {
            BeforeSetCenteredObject(go);
            centeredObject = go;
            AfterSetCenteredObject(go);
        }
    }
}
