/*
 * Button script with two jobs. During forced guide it disables the collider of an object named
 * ReturnBtn. Its Show method opens the single-mode notice page in single mode, or otherwise hides
 * HideObj and shows Showobj.
 */
using UnityEngine;

public class HideSelf_ShowOther : MonoBehaviour 
{

    /// <summary>
    /// 按钮按下触发隐藏的对象
    /// </summary>
    public GameObject HideObj;

    /// <summary>
    /// 按钮按下触发显示的对象
    /// </summary>
    public GameObject Showobj;

    public GameObject Toggle1;

    public GameObject Toggle2;

    // Use this for initialization
    void Start()
    {
        //强制引导的时候，关闭返回按钮
        if (transform.name == "ReturnBtn" && CheckEnv.Instance.IsForceGuide)
        {
            // Checked first because not every ReturnBtn has a BoxCollider.
            if (gameObject.GetComponent<BoxCollider>() != null)
            {
                gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
    public void Show()
    {
        if (GameMessageMgr.Instance.mIsSingleModel)
        {
            UIMgr.Instance.ShowUI(UIMgr.UIType.SingleModelPage);
            SinglePageRootNode.Instance.ChangeUI(SinglePageRootNode.SceneType.notice);
        }
        
        else
        {
            // Each target is optional; an unassigned one is skipped.
            if (HideObj != null)
            {
                HideObj.SetActive(false);
            }

            if (Showobj != null)
            {
                Showobj.SetActive(true);
            }
        }
    }

    public void Select()
    {
    }
}
