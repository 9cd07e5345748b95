/*
 * Marks one Bezier handle of a spline node. The handle finds its node through its parent's
 * SplineNode component. When that node's spline has debug drawing on, it draws a cube at itself
 * and a line back to the node.
 */
using UnityEngine;

public class SplineHandle : MonoBehaviour
{
    private SplineNode mAttachNode;

    public static SplineHandle Create()
    {
        GameObject handleGo = new GameObject("Handle", new System.Type[] { typeof(SplineHandle) });

        SplineHandle handle = handleGo.GetComponent<SplineHandle>();

        return handle;
    }

    // Use this for initialization
    void Start()
    {
        SetAttachNode();
    }

    public void OnDrawGizmos()
    {
        if (mAttachNode == null)
        {
            SetAttachNode();
        }

        if (mAttachNode == null || !mAttachNode.CanDrawGizmo())
        {
            return;
        }

        MyOnDrawGizmos();
    }

    public void MyOnDrawGizmos()
    {
        if (mAttachNode == null)
        {
            SetAttachNode();
        }

        Gizmos.color = mAttachNode.AttachSpline.SplineColor;

        Matrix4x4 matrix = Gizmos.matrix;
        // The handle's own position, rotation and scale become the gizmo matrix so the cube
        // follows them. The previous matrix is restored afterwards so later gizmos are unaffected.
        Gizmos.matrix = Matrix4x4.TRS(this.transform.position, this.transform.rotation, this.transform.localScale);
        Gizmos.DrawCube(Vector3.zero, Vector3.one * (0.4f * mAttachNode.AttachSpline.mOptionDebug.mGizmoScale));
        Gizmos.matrix = matrix;

        Color tColor = Color.white;
        tColor.a = mAttachNode.AttachSpline.SplineColor.a;
        Gizmos.color = tColor;
        Gizmos.DrawLine(mAttachNode.NodePosition, this.transform.position);
    }

    void SetAttachNode()
    {
        // Needs a parent: with none, transform.parent is null and this throws.
        mAttachNode = this.transform.parent.GetComponent<SplineNode>();
    }

    public SplineNode AttachNode
    {
        get
        {
            return mAttachNode;
        }

        set
        {
            mAttachNode = value;
        }
    }
}
