/*
 * Represents one control point of a Spline that owns a front and a back SplineHandle as child
 * objects; these shape the curves on either side. UpdateNode keeps both handles on the node's
 * forward axis, front ahead and back behind. Handles are found among the children whenever the
 * fields are unset. Neighbours come from the node's position in the attached spline's list, and
 * LengthPositionOnSpline holds the distance the spline writes.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class SplineNode : MonoBehaviour
{

    private Spline mAttachSpline;
    private SplineHandle mHandleFront;
    private SplineHandle mHandleBack;

    float mLengthPositionOnSpline;

    /// <summary>
    /// Next and Prev need AttachSpline set and this node in its list; they return null at the last
    /// and first node respectively.
    /// </summary>
    public SplineNode Next
    {
        get
        {
            if (Index == this.AttachSpline.nodes.Count - 1)
            {
                return null;
            }
            return this.AttachSpline.nodes[Index + 1];
        }
    }

    public SplineNode Prev
    {
        get
        {
            if (Index == 0)
            {
                return null;
            }
            return this.AttachSpline.nodes[Index - 1];
        }
    }

    public SplineHandle HandleFront { get { return mHandleFront; } set { mHandleFront = value; } }
    public SplineHandle HandleBack { get { return mHandleBack; } set { mHandleBack = value; } }

    public int Index
    {
        get
        {
            return mAttachSpline.Nodes.IndexOf(this);
        }
    }

    /// <summary>
    /// The node is positioned before it has a parent, so localPos is its world position. The fresh
    /// handles are parented to it, then placed 3 units ahead and behind along its forward axis,
    /// which is world +z for a new object. The empty name is replaced by Spline.UpdateSpline.
    /// </summary>
    public static SplineNode Create(Vector3 localPos)
    {
        GameObject nodeGo = new GameObject(string.Empty, new Type[] { typeof(SplineNode) });

        SplineNode node = nodeGo.GetComponent<SplineNode>();
        node.transform.localPosition = localPos;

        node.HandleFront = SplineHandle.Create();

        node.mHandleBack = SplineHandle.Create();

        node.HandleFront.transform.parent = node.transform;
        node.HandleBack.transform.parent = node.transform;

        node.HandleFrontPosition = node.NodePosition + node.transform.forward * 3f;
        node.HandleBackPosition = node.NodePosition + node.transform.forward * -3f;

        node.UpdateNode();
        return node;
    }

    // Use this for initialization
    void Start()
    {
    }

    public void UpdateNode()
    {
        if (mHandleFront == null || mHandleBack == null)
        {
            InitHandles();
        }

        // If InitHandles finds fewer than two handles, a field stays null and the property access
        // throws; only the message is printed.
        try
        {
            // Only each handle's offset along forward is kept. A front offset of (1, 0, 2) with
            // forward (0, 0, 1) gives 2, which moves the handle straight ahead and drops the
            // sideways part. A back offset of +0.5 is clamped to -0.1, so each handle stays at
            // least 0.1 units on its own side.
            float dot = Vector3.Dot(this.HandleFrontPosition - this.NodePosition, this.transform.forward);
            dot = Mathf.Max(dot, 0.1f);
            this.HandleFrontPosition = this.NodePosition + this.transform.forward * dot;

            dot = Vector3.Dot(this.HandleBackPosition - this.NodePosition, this.transform.forward);
            dot = Mathf.Min(dot, -0.1f);
            this.HandleBackPosition = this.NodePosition + this.transform.forward * dot;

		}
        catch (Exception exp)
        {
            print(exp.Message);
        }

    }

    void InitHandles()
    {
        // The first two SplineHandle components among the children are sorted by which side of the
        // node handles[0] lies on. Lying on or ahead of the node along forward makes it the front
        // handle.
        SplineHandle[] handles = this.transform.GetComponentsInChildren<SplineHandle>();
        if (handles.Length >= 2)
        {
            float dotValue = Vector3.Dot(handles[0].transform.position - this.transform.position, this.transform.forward);
            if (dotValue >= 0)
            {
                mHandleFront = handles[0];
                mHandleBack = handles[1];

            }
            else
            {
                mHandleFront = handles[1];
                mHandleBack = handles[0];
            }
        }

        if (mHandleFront == null)
            print("22");
    }

    public void OnDrawGizmos()
    {
        if (mAttachSpline == null)
        {
            return;
        }

        if (!CanDrawGizmo())
        {
            return;
        }

        MyOnDrawGizmos();
    }

    public void MyOnDrawGizmos()
    {

        if (mAttachSpline == null)
        {
            return;
        }

        Gizmos.color = mAttachSpline.SplineColor;
        Gizmos.DrawSphere(NodePosition, mAttachSpline.mOptionDebug.mGizmoScale);
    }

    public bool CanDrawGizmo()
    {
        return mAttachSpline != null && mAttachSpline.CanDrawGizmo();
    }

    public Spline AttachSpline
    {
        get
        {
            return mAttachSpline;
        }

        set
        {
            mAttachSpline = value;
        }
    }

    public float LengthPositionOnSpline
    {
        get { return mLengthPositionOnSpline; }
        set { mLengthPositionOnSpline = value; }
    }

    public Vector3 NodePosition
    {
        get
        {
            return transform.position;
        }
    }

    public Vector3 HandleFrontPosition
    {
        get
        {
            // Private fields are not serialized, so after a scene load both handle properties find
            // the handles again here on first use.
            if (mHandleFront == null)
            {
                InitHandles();
            }
            return mHandleFront.transform.position;
        }
        set
        {
            if (mHandleFront == null)
            {
                InitHandles();
            }
            mHandleFront.transform.position = value;
        }
    }

    public Vector3 HandleBackPosition
    {
        get
        {
            if (mHandleBack == null)
            {
                InitHandles();
            }
            return mHandleBack.transform.position;
        }
        set
        {
            if (mHandleBack == null)
            {
                InitHandles();
            }
            mHandleBack.transform.position = value;
        }
    }
}
