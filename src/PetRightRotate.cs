/*
 * Mirrors PetLeftRotate: while pressed, it turns CreatePets' center pet the other way about Y, and
 * stops on release or m_PetMouseUp.
 */
using UnityEngine;

public class PetRightRotate : MonoBehaviour {

	#region 右转掉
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
			GameObject obj =CreatePets.Instance.GetCenterPlayer();
			Quaternion q = obj.transform.localRotation;
			obj.transform.Rotate (0,-Time.deltaTime*300,0);


		}
	}

	#endregion
}
