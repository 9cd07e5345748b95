/*
 * Toggles the choosegift object on each click and keeps isShowGift in step with its active state.
 * Awake publishes the instance so signChooseClose can close the picker from elsewhere.
 */
using UnityEngine;

public class signchooseGift : MonoBehaviour {
    public GameObject choosegift;
    public bool isShowGift = false;//是否展示抽奖道具选择界面
    public static signchooseGift instance;

    void Awake()
    {
        instance = this;
    }
	void Start () {
	
	}
	
	void Update () {
	
	}
    void OnClick()
    {
        if (isShowGift == false) 
        {
            choosegift.SetActive(true);
            isShowGift = true;
        }
        else if (isShowGift == true)
        {
            choosegift.SetActive(false);
            isShowGift = false;
        }
        
    
    }
}
