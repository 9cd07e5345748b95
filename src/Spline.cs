/*
 * Chains SplineNode objects into a path made of one cubic Bezier curve per adjacent node pair, and
 * answers queries by distance along that path. UpdateSpline drops null nodes, then renames,
 * attaches and tidies each node before rebuilding the curves and the cumulative lengths. The
 * distance queries call UpdateSpline themselves when the curve list is empty. Each query walks the
 * curve lengths in order to find the curve holding the distance, then hands that curve the
 * leftover distance. In the editor, Update and OnDrawGizmos rebuild and draw the curves while
 * debug drawing is on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode]
public class Spline : MonoBehaviour
{
    #region Data & Structural

    [HideInInspector]
    public List<SplineNode> nodes = new List<SplineNode>();

    [HideInInspector]
	public bool canUpdate = false;

	/// <summary>
	/// Total length, the sum of all curve lengths, set by UpdateLength; the distance queries clamp
	/// against it.
	/// </summary>
	private float		mLength = 0;

	/// <summary>
	/// Holds one curve per adjacent pair of nodes, so it has nodes.Count - 1 entries after
	/// UpdateBezierArray. Curve i runs from nodes[i] to nodes[i + 1].
	/// </summary>
	[HideInInspector]
    [SerializeField]
    public List<Curve> mCurveArray;

    private bool mIsValid = false;

    #endregion

    public SplineDebugOption mOptionDebug = new SplineDebugOption();

    #region FUNCTION

    public Vector3 GetPostionByDistance(float dist)
    {
        return GetPositionAtLength(dist);
    }

    /// <summary>
    /// 	返回法线向量
    /// </summary>
    public Vector3 GetNormalByDistance(float length)
    {
        if (mCurveArray == null || mCurveArray.Count == 0)
        {
            UpdateSpline();
        }

        int nCurveIndex = 0;
        // At or before the start, and at or past the end, the node's own transform.up is returned
        // instead of a curve normal.
        if (length <= 0)
        {
            return nodes[0].transform.up;
        }

        if (length >= mLength)
        {
            return nodes.Last().transform.up;
        }

        float distance = 0;
        nCurveIndex = 0;
        // With curve lengths 4, 6 and 5 and a length of 7, the loop stops at distance 10 with
        // index 2. Stepping back gives curve 1, which starts at 10 - 6 = 4, so that curve receives
        // 3.
        while (distance < length)
        {
            distance += mCurveArray[nCurveIndex].Length;
            ++nCurveIndex;
        }

        --nCurveIndex;
        float currArrLength = mCurveArray[nCurveIndex].Length;
        distance -= currArrLength;

        return mCurveArray[nCurveIndex].GetNormalAtLength(length - distance);
    }

    /// <summary>
    /// LookRotation points forward along the tangent and uses the normal as the up hint.
    /// </summary>
    public Quaternion GetOrientationByDistance(float dist)
    {
        return Quaternion.LookRotation(GetTangentByDistance(dist), GetNormalByDistance(dist));
    }

    /// <summary>
    ///  切向量
    /// </summary>
    public Vector3 GetTangentByDistance(float length)
    {
        if (mCurveArray == null || mCurveArray.Count == 0)
        {
            UpdateSpline();
        }

        int nCurveIndex = 0;
        // Uses the same clamping and curve walk as GetNormalByDistance, but returns the end nodes'
        // forward vectors at the ends.
        if (length <= 0)
        {
            return nodes[0].transform.forward;
        }
        if (length >= mLength)
        {
            return nodes.Last().transform.forward;
        }

        float distance = 0;
        nCurveIndex = 0;
        while (distance < length)
        {
            distance += this.mCurveArray[nCurveIndex].Length;
            ++nCurveIndex;
        }

        --nCurveIndex;
        float currArrLength = this.mCurveArray[nCurveIndex].Length;
        distance -= currArrLength;

		return this.mCurveArray[nCurveIndex].GetTangentAtLength(length - distance);
    }

    #endregion

    #region Properties

    public float Length
    {
        get { return mLength; }
    }

    /// <summary>
    /// These endpoint properties need at least one node; nodes[0] and Last() throw on an empty
    /// list.
    /// </summary>
    public Vector3 StartPointLocalPosition
    {
        get
        {
            return nodes[0].transform.localPosition;
        }
    }

    public Vector3 EndPointLocalPosition
    {
        get
        {
            return nodes.Last().transform.localPosition;
        }
    }

    public Vector3 StartPointPosition
    {
        get
        {
            return nodes[0].transform.position;
        }
    }

    public Transform EndPointTransform
    {
        get
        {
            return nodes.Last().transform;
        }
    }

    public Vector3 EndPointPosition
    {
        get
        {
            return nodes.Last().transform.position;
        }
    }

    public Quaternion EndPointRotation
    {
        get
        {
            return nodes.Last().transform.rotation;
        }
    }

    #endregion

    /// <summary>
    /// Builds a spline with two nodes 10 units apart along z. Parenting the nodes after
    /// SplineNode.Create has positioned them keeps their world positions. Setting canUpdate lets
    /// the editor Update rebuild the spline.
    /// </summary>
    public static Spline Create()
    {
		GameObject splineGo = new GameObject("BezierSpline", new System.Type[] { typeof(Spline) });

        Spline spline = splineGo.GetComponent<Spline>();

        SplineNode node1 = SplineNode.Create(Vector3.zero);
        SplineNode node2 = SplineNode.Create(new Vector3(0, 0, 10));

        node1.transform.parent = spline.transform;
        node2.transform.parent = spline.transform;

        spline.Nodes.Add(node1);
        spline.Nodes.Add(node2);

		spline.canUpdate = true;

        return spline;
    }

    public List<SplineNode> Nodes
    {
        get { return this.nodes; }
        set { this.nodes = value; }
    }

    // Use this for initialization
    void Start()
    {
        // Emptying the curve list at start makes the first distance query call UpdateSpline, so
        // runtime queries use curves built from the current nodes.
        if (mCurveArray == null)
        {
            mCurveArray = new List<Curve>();
        }

        mCurveArray.Clear();
    }

    public void Update()
    {
		if(!canUpdate)
        {
		    return;
        }
		if (!CanDrawGizmo())
        {
            return;
        }

        // Per-frame rebuilding happens only in edit mode; in play mode the curves come from the
        // lazy rebuild in the queries.
        if (Application.isPlaying)
            return;

        UpdateSpline();
    }

    void UpdateSpline()
    {
        mIsValid = false;
        // FindAll with Unity's overloaded != also removes nodes whose objects have been destroyed.
        nodes = nodes.FindAll( n => n != null);

		for(int nIndex = 0; nIndex < nodes.Count; ++nIndex)
        {
            if (nodes[nIndex] == null)
            {
                Debug.LogError(this.name + " Node Order contain some None or Null node");
                return;
            }

            // Renaming keeps object names in list order: node0, node1 and so on. UpdateNode then
            // straightens the node's handles before the curves are built from them.
            nodes[nIndex].name = "node" + nIndex;
            if(nodes[nIndex].AttachSpline == null)
            {
                nodes[nIndex].AttachSpline = this;
            }

            nodes[nIndex].UpdateNode();
        }
        mIsValid = true;

        UpdateBezierArray();
        UpdateLength();
    }

	void OnDrawGizmos ()
    {
        if (!CanDrawGizmo())
        {
            return;
        }

        if (!mIsValid)
        {
            UpdateSpline();
        }

        if (mIsValid)
        {
            MyOnDrawGizmos();
        }
	}

    public void MyOnDrawGizmos()
    {
        UpdateBezierArray();
        DrawSpline();
    }


    public virtual bool CanDrawGizmo()
    {
		return mOptionDebug.mDrawDebug;
    }

    public virtual Color SplineColor
    {
        get { return mOptionDebug.mMainColor; }
        set { mOptionDebug.mMainColor = value; }
    }

	void DrawSpline()
    {
        Color tColor = SplineColor;
        tColor.a = 1;
        Gizmos.color = tColor;
        if (mCurveArray == null)
            mCurveArray = new List<Curve>();

        for (int n = 0; n < mCurveArray.Count; ++n)
        {
            mCurveArray[n].Draw();
        }
    }

    void UpdateLength()
    {
        mLength = 0;

        if (nodes == null || nodes.Count <= 0)
            return;

        // Each node gets its distance from the start: curve lengths 4 and 6 give nodes 0, 4 and
        // 10, and mLength 10. Indexing nodes[i + 1] relies on there being one more node than
        // curves.
        nodes[0].LengthPositionOnSpline = 0;
        for (int i = 0; i < mCurveArray.Count; ++i)
        {
            mLength += mCurveArray[i].Length;
            nodes[i + 1].LengthPositionOnSpline = mLength;
        }
    }
    void UpdateBezierArray()
    {
        if (mCurveArray == null)
        {
            mCurveArray = new List<Curve>();
        }

        mCurveArray.Clear();
        // With fewer than two nodes the loop does not run and the list stays empty. Each new curve
        // measures its own length once, when it is added.
        while (mCurveArray.Count < nodes.Count - 1)
        {
            int x = mCurveArray.Count;

            Vector3 p0 = nodes[x].NodePosition;
            Vector3 p1 = nodes[x + 1].NodePosition;
            Vector3 p0handle = nodes[x].HandleFrontPosition;
            Vector3 p1handle = nodes[x + 1].HandleBackPosition;


            mCurveArray.Add(new CubicBezierCurve(nodes[x], nodes[x + 1]));
            mCurveArray[mCurveArray.Count - 1].UpdateLength();
        }

        UpdateLength();
    }


    public Vector3 GetPositionAtLength(float length)
    {
        if (mCurveArray == null || mCurveArray.Count == 0)
        {
            UpdateSpline();
        }

        float dt = 0f;
        int i = 0;
        float distance = 0;
        if (length <= 0)
        {
            return (nodes[0]).transform.position;
        }
        if (length >= mLength)
        {
            return nodes.Last().transform.position;
        }
        else
        {
            i = 0;
            while (distance < length)
            {
                distance += mCurveArray[i].Length;
                ++i;
            }

			--i;
			float currArrLength = mCurveArray[i].Length;
			distance -= currArrLength;
            dt = (length - distance) / currArrLength;
            Vector3 worldPos = mCurveArray[i].GetWorldPositionAtLength(length - distance);
            return worldPos;
        }
    }

    /// <summary>
    /// Returns the end node of the curve holding the distance. With lengths 4 and 6, distance 7
    /// gives nodes[2] and distance exactly 4 gives nodes[1]. It does not rebuild the curves, so
    /// they must already exist.
    /// </summary>
    public Vector3 GetNextNodePositionAtLengthPoint(float length)
    {
        int curArrayIndex = 0;
        if (length <= 0)
        {
			curArrayIndex = 1;
        }
        else if (length >= mLength)
        {
            curArrayIndex = nodes.Count -1;
        }
        else
        {
            curArrayIndex = 0;
            float distance = 0;
            while (distance < length)
            {
                distance += mCurveArray[curArrayIndex].Length;
                ++curArrayIndex;
            }
        }

		return nodes[curArrayIndex].NodePosition;
    }


    /// <summary>
    /// Uses the same walk, then steps back one to the start node of that curve. Distance 7 with
    /// lengths 4 and 6 gives nodes[1]; past the end gives the second-to-last node.
    /// </summary>
    public Vector3 GetPreviousNodePositionAtLengthPoint(float length)
    {
        int curArrayIndex = 0;
        if (length <= 0)
        {
            curArrayIndex = 0;
        }
        else if (length >= mLength)
        {
            curArrayIndex = nodes.Count -2;
        }
        else
        {
            float distance = 0;
            while (distance < length)
            {
                distance += mCurveArray[curArrayIndex].Length;
                ++curArrayIndex;
            }
            --curArrayIndex;
        }

        return nodes[curArrayIndex].NodePosition;
    }


    /// <summary>
    /// A negative maxSplinePosition means the whole spline; the coefficient found is turned back
    /// into a distance.
    /// </summary>
    public Vector3 GetNearestSplinePosition(Vector3 position, float startStep, int nbPass, float minSplinePosition, float maxSplinePosition)
    {
        if (maxSplinePosition < 0) maxSplinePosition = this.Length;
        float coef = GetNearestSplineCoef(position, startStep, nbPass, minSplinePosition, maxSplinePosition);
        return this.GetPositionAtLength(coef * this.Length);
    }
    public Vector3 GetNearestSplinePosition(Vector3 position)
    {
        return this.GetNearestSplinePosition(position, 200, 10, 0, -1);
    }

    public Vector3 GetTangentAtCoef(float coef, Vector3 splinePoint)
    {
        Vector3 tanPointInFront = splinePoint;
        Vector3 tanPointInBack = splinePoint;
        // fStep is a coefficient equal to 0.001 length units. Near either end the spline point
        // itself replaces the missing neighbour, giving a one-sided difference.
        float fStep = 0.001f / this.Length;

        if (coef <= 1-fStep)
        {
            tanPointInFront = this.GetPositionAtLength((coef + fStep) * this.Length);
        }

        if (coef > 0 + fStep)
        {
            tanPointInBack = this.GetPositionAtLength((coef - fStep) * this.Length);
        }
        Vector3 tangent  = tanPointInFront - tanPointInBack;
        tangent.Normalize();
        return tangent;
    }

    public Vector3 GetTangentAtCoef(float fCoef)
    {
        return GetTangentAtCoef(fCoef, GetPositionAtLength(fCoef * this.Length));
    }

    /// <summary>
    /// Searches coarse to fine. Each pass samples positions from currentMin up to currentMax at the
    /// current step and keeps the closest by squared distance. It then narrows the window to the
    /// best position plus or minus that step, clamped to the spline.
    /// </summary>
    public float GetNearestSplineCoef(Vector3 position, float startStep, int nbPass, float minSplinePosition, float maxSplinePosition)
    {
        if (maxSplinePosition < 0) maxSplinePosition = this.Length;

        float currentBest = minSplinePosition;
        float currentMin = minSplinePosition;
        float currentMax = maxSplinePosition;
        // With length 30 and startStep 8, the step halves to 4 before the first pass, which
        // samples 0, 4, ... 28. A best of 12 narrows the next pass to 8 through 16 at step 2.
        float currentStep = Mathf.Min(startStep, maxSplinePosition * 0.33333f);

        for (int i = 0; i < nbPass; ++i)
        {
            currentStep *= 0.5f;
            float currentDistance = currentMin;
            float currentTarget = currentMin;

            Vector3 pos = this.GetPositionAtLength(currentDistance);
            currentTarget = (pos - position).sqrMagnitude;

            currentDistance = currentMin;

            while (currentDistance < currentMax)
            {
                pos = this.GetPositionAtLength(currentDistance);
                float newTarget = (pos - position).sqrMagnitude;

                if (newTarget < currentTarget)
                {
                    currentTarget = newTarget;
                    currentBest = currentDistance;
                }
                currentDistance += currentStep;
            }
            currentMin = Mathf.Clamp(currentBest - currentStep, 0, this.Length);
            currentMax = Mathf.Clamp(currentBest + currentStep, 0, this.Length);
        }
        float t = currentBest / this.Length;
        return t;
    }

    public float GetNearestSplineCoef(Vector3 position)
    {
        // Starts with the whole length as the step, which the one-third cap cuts to a third of the
        // spline.
        return this.GetNearestSplineCoef(position, this.Length, 10, 0, -1);
    }

}
