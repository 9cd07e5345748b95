/*
 * The first click sets m_RequireList; later clicks do nothing.
 */
using UnityEngine;


public class EnterPet:MonoBehaviour {
	private bool m_RequireList;
	void OnClick(){
		if(!m_RequireList){
			m_RequireList = true;

			
		}
	}
}
