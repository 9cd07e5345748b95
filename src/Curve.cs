/*
 * Abstract base for one curve segment: two end points, two handles and a lazily computed arc
 * length. The virtual queries return zero vectors or 0 unless a subclass overrides them, and each
 * subclass must supply Draw.
 */
using UnityEngine;

public abstract class Curve
{
    protected Vector3 mPoint1;
    protected Vector3 mPoint2;
    protected Vector3 mHandle1;
    protected Vector3 mHandle2;
    public abstract void Draw();
    /// <summary>
    /// A negative value marks the length as not computed; the Length getter then calls
    /// UpdateLength.
    /// </summary>
    public float mLength = -1.0f;

    /// <summary>
    /// Resets the length to the not-computed marker. Subclasses set the handles themselves.
    /// </summary>
    public Curve(Vector3 point1, Vector3 point2)
    {
        this.mLength = -1.0f;
        mPoint1 = point1;
        mPoint2 = point2;
    }

    /// <summary>
    /// 在曲线上根据弧长查询得到世界坐标系中的位置
    /// </summary>
    /// <param name="length"></param>
    /// <returns></returns>
    public virtual Vector3 GetWorldPositionAtLength(float length) { return Vector3.zero; }

    /// <summary>
    /// 根据t查询曲线在这一点上的切线
    /// </summary>
    /// <param name="coef"></param>
    /// <returns></returns>
    public virtual Vector3 GetTangentAtCoef(float coef) { return Vector3.zero; }

    /// <summary>
    /// 根据长度查询切线
    /// </summary>
    /// <param name="length"></param>
    /// <returns></returns>
    public virtual Vector3 GetTangentAtLength(float length) { return Vector3.zero; }

    /// <summary>
    /// 根据t查询方向
    /// </summary>
    /// <param name="coef"></param>
    /// <returns></returns>
    public virtual Vector3 GetNormalAtCoef(float coef) { return Vector3.zero; }

    /// <summary>
    /// 根据长度查询方向
    /// </summary>
    /// <param name="length"></param>
    /// <returns></returns>
    public virtual Vector3 GetNormalAtLength(float length) { return Vector3.zero; }

    /// <summary>
    /// 根据t查询曲线
    /// </summary>
    /// <param name="coef"></param>
    /// <returns></returns>
    public virtual Vector3 GetWorldPostionAtCoef(float coef) { return Vector3.zero; }

    /// <summary>
    /// 根据长度查询t
    /// </summary>
    /// <param name="length"></param>
    /// <returns></returns>
    public virtual float GetCoefAtLength(float length) { return 0.0f; }
    /// <summary>
    /// 更新曲线长度值
    /// </summary>
    public virtual void UpdateLength() { }


    /// <summary>
    /// Calls UpdateLength only while mLength is negative, and afterwards returns the stored value.
    /// </summary>
    public float Length
    {
        get
        {
            if (this.mLength < 0.0) { UpdateLength(); }
            return this.mLength;
        }
    }

    /// <summary>
    /// These setters change the shape but leave mLength untouched. Length therefore keeps the value
    /// from the last UpdateLength until that is called again, and a subclass's cached samples are
    /// left as they were.
    /// </summary>
    public Vector3 Point1
    {
        get { return this.mPoint1; }
        set { this.mPoint1 = value; }
    }

    public Vector3 Point2
    {
        get { return this.mPoint2; }
        set { this.mPoint2 = value; }
    }

    public Vector3 Handle1
    {
        get { return this.mHandle1; }
        set { this.mHandle1 = value; }
    }

    public Vector3 Handle2
    {
        get { return this.mHandle2; }
        set { this.mHandle2 = value; }
    }

}
