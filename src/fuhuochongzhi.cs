/*
 * On a Queding click, stops the shared countdown and hides its label. On a Quxiao click, turns off
 * the reverse camera, runs Helper.OnJieSuan and tears down the map scene. Either way it then hides
 * the tips through NormalMainSet.
 */
using UnityEngine;

public class fuhuochongzhi : MonoBehaviour {
    public enum ItemType
    {
        Queding,
        Quxiao,
    }
    public ItemType type;


	void Start () {
       
	}
	
	
	void Update () {
	
	}
    void OnClick()
    {
        if (type == ItemType.Queding)
        {
            if (fuhuochongzhidaojishi.instance != null)
            {
                fuhuochongzhidaojishi.instance.DissInvoke();
                fuhuochongzhidaojishi.instance.lbTime.gameObject.SetActive(false);
            }
        }
        else if(type == ItemType.Quxiao)
        {
            CameraPosition.Instance.isReverseCamera = false;
            Helper.OnJieSuan();
            MapCreator.Instance.DestoryAllScene();
        }
        NormalMainSet.m_sInstance.HideFuHuoTips();
    }

}
