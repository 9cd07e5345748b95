/*
 * While pressed, turns CreatePets' center pet about Y each frame; release or the shared
 * m_PetMouseUp flag stops it.
 */
using UnityEngine;
/// <summary>
/// 宠物左转按钮.
/// </summary>
public class PetLeftRotate:MonoBehaviour {
	#region 宠物左转按钮

	private bool m_isPressed;
	private float _time;


	void OnPress(){
		m_isPressed = true;
	}
	void OnClick(){
		m_isPressed = false;
		_time = 0;
	}

	void Update(){
		if (CreatePets.Instance.m_PetMouseUp) {
			m_isPressed = false;
			return;
		}

		if (m_isPressed) {
			GameObject obj = CreatePets.Instance.GetCenterPlayer();
			Quaternion q = obj.transform.localRotation;
			// The step is 300 degrees per second of frame time.
			obj.transform.Rotate (0,Time.deltaTime*300,0);

		}
	}
	#endregion
}
