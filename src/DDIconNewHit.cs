using UnityEngine;

public class DDIconNewHit : MonoBehaviour {
	public GameObject 				_freeslot;
	
	// Use this for initialization
	void Start () {
		GameTime.Instance.init();
	}
	
	void OnEnable()
	{
	}
	
	// Update is called once per frame
	void Update () {
		setEffectShowLogic();
	}
	
	void OnClick()
	{
	}
	
	private void setEffectShowLogic(){
		if (GameTime.Instance.judgeHasFreeSlot())
			_freeslot.SetActive(true);
		else
			_freeslot.SetActive(false);
	}
}
