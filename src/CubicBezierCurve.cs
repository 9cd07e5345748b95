/*
 * Evaluates one cubic Bézier segment between two end points and two handles, taken either from two
 * SplineNode objects or from raw vectors. Arc length is approximated by sampling 30 equal steps of
 * t and summing chord lengths. UpdateLength keeps only the total, while CreateCacheForFastMethod
 * stores every sample with its t and running length. The length queries find the cached segment
 * that holds the requested value and interpolate linearly inside it, converting between distance
 * along the curve and t. Tangents come from finite differences, and normals cross the tangent with
 * a right vector blended between the two nodes.
 */
using UnityEngine;

/// <summary>
/// One cached sample of the curve: its position, the t it was taken at, and the chord length summed
/// from the curve's start up to it.
/// </summary>
public class InterplotationPoint
{
    public Vector3 position;
    public float t;
    public float length;
    public InterplotationPoint(Vector3 pos, float t, float len)
    {
        this.position = pos;
        this.t = t;
        this.length = len;
    }
}

public class CubicBezierCurve:Curve 
{
    public SplineNode startNode;
    public SplineNode endNode;

    /// <summary>
    /// Holds 31 samples once built. The Find methods read it through InterplotationPoints in their
    /// loop condition, which builds it on first use, so the length queries find it filled.
    /// </summary>
    private InterplotationPoint[] mInterplotationPoints;

    /// <summary>
    /// Handles come from the start node's front handle and the end node's back handle. The length
    /// is computed at once, so Length does not need its lazy path here.
    /// </summary>
    public CubicBezierCurve(SplineNode startNode, SplineNode endNode):base(startNode.NodePosition,endNode.NodePosition)
    {
        mHandle1 = startNode.HandleFrontPosition;
        mHandle2 = endNode.HandleBackPosition;
        UpdateLength();

        this.startNode = startNode;
        this.endNode = endNode;
    }


    public CubicBezierCurve(Vector3 point1, Vector3 handle1, Vector3 point2, Vector3 handle2)
        : base(point1, point2)
    {
        mHandle1 = handle1;
        mHandle2 = handle2;
        UpdateLength();
    }

    public InterplotationPoint[] InterplotationPoints
    {
        get
        {
            if (mInterplotationPoints == null)
            { 
                CreateCacheForFastMethod(); ;
            }
            return mInterplotationPoints;
        }
    }

    /// <summary>
    /// Bernstein form: (1-t)^3 P1 + 3(1-t)^2 t H1 + 3(1-t) t^2 H2 + t^3 P2. At t 0.5 the weights
    /// are 0.125, 0.375, 0.375 and 0.125. t 0 and 1 give the end points, and coef is not clamped.
    /// </summary>
    public override Vector3 GetWorldPostionAtCoef(float coef)
    {
        float b = 1.0f - coef;
        float c = coef * coef;
        float d = b * b;
        float e = d * b;
        float f = c * coef;

        Vector3 pos = e * mPoint1;
        pos += 3.0f * d * coef * mHandle1;
        pos += 3.0f * b * c * mHandle2;
        pos += f * mPoint2;

        return pos;

    }

    public float GetLengthAtCoefFast(float coef)
    {
        return 0;
    }

    /// <summary>
    /// 缓存数据,方便快速查询
    /// </summary>
    public void CreateCacheForFastMethod()
    {
        // 30 pieces give 31 samples. Entry 0 is the start with t 0 and length 0, and entry i holds
        // t of about i/30. The running lengths never decrease, which the length search relies on.
        int numpieces = 30;
        float totalLength = 0;

        mInterplotationPoints = new InterplotationPoint[numpieces + 1];

        //calculate + store the points and length's euqations

        float piecelen = 1.0f / numpieces;      //available t

        float tcount = 0f;//current t

        float currLength = 0;

        Vector3 lastPoint = GetWorldPostionAtCoef(0f);

        Vector3 currPos = Vector3.zero;

        mInterplotationPoints[0] = new InterplotationPoint(lastPoint, 0, 0);

        for (int i = 0; i < numpieces; i++)
        {
            tcount += piecelen;
            currPos = GetWorldPostionAtCoef(tcount);

            currLength = (currPos - lastPoint).magnitude;

            totalLength += currLength;

            InterplotationPoint ip = new InterplotationPoint(currPos, tcount, totalLength);

            mInterplotationPoints[i+1] = ip;

            lastPoint = currPos;


        }


    }


    /// <summary>
    /// Example: coef 0.05 lies between samples 1 (t about 0.033) and 2 (t about 0.067), so the
    /// result is halfway between their running lengths.
    /// </summary>
    public float GetLengthAtCoef(float coef)
    {
        int index = FindIndexOfInterplotationPointsByCoef(coef);
        InterplotationPoint p1 = this.mInterplotationPoints[index];
        InterplotationPoint p2 = this.mInterplotationPoints[index + 1];

        return Mathf.Lerp(p1.length, p2.length, (coef - p1.t) / (p2.t - p1.t));

    }

    /// <summary>
    /// Inverse of GetLengthAtCoef: the fraction of the cached segment covered in length picks the
    /// same fraction between its two t values.
    /// </summary>
    public float GetCoefAtLength(float length)
    {
        int index = FindIndexOfInterplotationPointsByLength(length);

        InterplotationPoint p1 = this.mInterplotationPoints[index];
        InterplotationPoint p2 = this.mInterplotationPoints[index + 1];

        float percentageBetweenPoints = (length - p1.length) / (p2.length - p1.length);
        float lerpResult = Mathf.Lerp(p1.t, p2.t, percentageBetweenPoints);

        return lerpResult;

    }


    /// <summary>
    /// 传入一个t，找出这个t落在贝塞尔曲线缓存点的哪个区间内，
    /// 方便寻找对应长度
    /// </summary>
    /// <param name="coef"></param>
    /// <returns></returns>
    public int FindIndexOfInterplotationPointsByCoef(float coef)
    {
        // Out-of-range t is clamped to [0, 1] before the search.
        coef = Mathf.Clamp01(coef);

        for (int i = 0; i < InterplotationPoints.Length; i++) 
        {
            if (mInterplotationPoints[i].t >= coef) 
            {
                // Returns the sample that starts the containing segment. When the first sample
                // already matches (coef 0), it returns 0, so index + 1 still exists.
                return i > 0 ? i - 1 : 0;
            }
        }

        throw new System.Exception("Error");
    }

    /// <summary>
    /// 传入一个长度,找出这个长度落在哪段贝塞尔曲线的缓存数据上；
    /// </summary>
    /// <param name="length"></param>
    /// <returns></returns>
    public int FindIndexOfInterplotationPointsByLength(float length)
    {
        // Lengths outside [0, Length] throw. Length comes from the same 30-step chord sum as the
        // cache.
        if (length < 0 || length > Length)
        {
            throw new System.Exception("Error");
        }

        for (int i = 0; i < InterplotationPoints.Length; i++) 
        {
            if (mInterplotationPoints[i].length >= length) 
            {
                return i > 0 ? i - 1 : 0;
            }
        }
        throw new System.Exception("Error");    
    }

    public override Vector3 GetTangentAtCoef(float coef)
    {
        // At exactly t 0 or 1 with nodes attached, the node's forward axis is returned, so the
        // ends follow the node orientation.
        if (coef == 0f && startNode != null) { return startNode.gameObject.transform.forward; }
        if (coef == 1f && endNode != null) { return endNode.gameObject.transform.forward; }

        Vector3 precomputeSpot = GetWorldPostionAtCoef(coef);
        Vector3 postComputeSpot = precomputeSpot;
        // Central difference over t ± 0.001. Within 0.001 of an end only one side moves, which
        // makes it one-sided. Normalizing keeps only the direction.
        float delta = 1e-3f;

        if (coef <= 1.0f - delta)
        { 
            precomputeSpot = GetWorldPostionAtCoef(coef + delta); 
        }

        if (coef > 0.0f + delta) 
        { 
            postComputeSpot = GetWorldPostionAtCoef(coef - delta); 
        }

        Vector3 tangent = precomputeSpot - postComputeSpot;

        tangent.Normalize();

        return tangent;

    }
    public override Vector3 GetTangentAtLength(float length)
    {
        return GetTangentAtCoef(GetCoefAtLength(length));
    }
    public override Vector3 GetNormalAtCoef(float coef)
    {
        Vector3 tangent = GetTangentAtCoef(coef);

        // The side vector is lerped by t between the nodes' right axes, or is world right when
        // either node is missing. If the tangent is parallel to it, normalized yields the zero
        // vector.
        Vector3 right = (this.startNode != null && this.endNode != null)
            ? Vector3.Lerp(this.startNode.gameObject.transform.right, this.endNode.transform.right, coef)
            : Vector3.right;

        Vector3 normal = Vector3.Cross(tangent, right).normalized;

        return normal;
    }
    public override Vector3 GetNormalAtLength(float length)
    {
        return GetNormalAtCoef(GetCoefAtLength(length));
    }
    /// <summary>
    /// Interpolates between cached positions, so the point lies on the chord between samples rather
    /// than exactly on the curve.
    /// </summary>
    public override Vector3 GetWorldPositionAtLength(float length)
    {
        int index = FindIndexOfInterplotationPointsByLength(length);
        InterplotationPoint p1 = mInterplotationPoints[index];
        InterplotationPoint p2 = mInterplotationPoints[index + 1];
        float percentageBetweenPoints = (length - p1.length) / (p2.length - p1.length);

        return Vector3.Lerp(p1.position, p2.position, percentageBetweenPoints);
    }
    /// <summary>
    /// A chord is never longer than the arc it spans, so this sum is at most the true arc length.
    /// </summary>
    public override void UpdateLength()
    {
        this.mLength = 0;
        int numpieces = 30; // resolution: 30 pieces

        float piecelen = 1.0f / numpieces; //available t

        float tcount = 0; //current t

        Vector3 lastPoint = GetWorldPostionAtCoef(tcount);//start by the first node

        //calculate + store the points and length's euqations
        for (int i = 0; i < numpieces; i++)
        {
            tcount += piecelen;
            Mathf.Clamp01(tcount);

            Vector3 currPos = GetWorldPostionAtCoef(tcount);

            this.mLength += (currPos - lastPoint).magnitude;

            lastPoint = currPos;
        }

    }

    /// <summary>
    /// Draws 30 gizmo lines, plus a line from each segment's start along the normal taken at that
    /// segment's end t.
    /// </summary>
    public override void Draw()
    {
        int numpieces = 30; 
        float tcount = 0; 
        float piecelen = 1.0f / numpieces; 
        Vector3 lastPoint = GetWorldPostionAtCoef(tcount);

        for (int i = 0; i < numpieces; i++)
        {
            tcount += piecelen;
            Mathf.Clamp01(tcount);

            Vector3 currPos = GetWorldPostionAtCoef(tcount);
            Gizmos.DrawLine(lastPoint, currPos);

            //debug normal
            Vector3 normal = GetNormalAtCoef(tcount);
            Gizmos.DrawLine(lastPoint, lastPoint+normal);

            lastPoint = currPos;
        }
    }
}
