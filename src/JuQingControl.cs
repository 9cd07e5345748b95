/*
 * Steps through a list of story pictures, showing only the current one. It starts the
 * NewComerDating newcomer guide both in Start and once the index passes the last picture.
 */
using UnityEngine;
using System.Collections.Generic;

public class JuQingControl : MonoBehaviour {

	private int currentPicture;
	List<GameObject> mJuQingPictureList = new List<GameObject>();

	void Start()
	{
		NewComerGuide.Instance.StartGuide(NewComerGuide.GuideState.NewComerDating);
	}

	public void OnNextMovie()
	{
		currentPicture++;
		if (currentPicture < mJuQingPictureList.Count) {
			for (int i = 0; i < mJuQingPictureList.Count; i ++) {
				if (i == currentPicture) {
					mJuQingPictureList[i].SetActive (true);				
				}
				else
				{
					mJuQingPictureList[i].SetActive (false);				
				}
			}
		}
		else
		{
			NewComerGuide.Instance.StartGuide(NewComerGuide.GuideState.NewComerDating);
		}
	}	
}
