using UnityEngine;

public class CalculateAngle : MonoBehaviour {

	/// <summary>
    /// 计算两点连线与X轴的夹角
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	public static float GetAngle(Vector3 from, Vector3 to){
		float lAngleVal = (to.y - from.y) / (to.x - from.x);
		return RadToDegree(Mathf.Atan (lAngleVal));
	}

	/// <summary>
    /// 弧度转换为角度
	/// </summary>
	/// <returns>The to degree.</returns>
	/// <param name="radius">Radius.</param>
	public static float RadToDegree(float radius){
		return radius * 180.0f / (float)Mathf.PI;
	}
}
