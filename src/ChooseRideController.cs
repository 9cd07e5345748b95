/*
 * Builds a mount carousel once and passes the centered mount's position to ChooseRide. Awake calls
 * LoadModel, which adds one clickable, draggable container per mount, each holding an instantiated
 * prefab. A server notice about the mount list calls ChangeDataFromServer.
 */
using UnityEngine;

public class ChooseRideController : ChooseControllerBase {
    public UILabel lblName;
    public UILabel lblDescription;
    public GameObject btnOp;

    [HideInInspector]
    public int SelectedRideId = -1;
    public int SelectedRideIndex
    {
        get
        {
            return SelectedRideId - 3000;
        }
    }

    public static ChooseRideController Instance;
    public Transform rolePos;

    void Awake()
    {
        Instance = this;
        LoadModel();
    }

    public override void BeforeSetCenteredObject(GameObject centeredObject)
    {
        base.BeforeSetCenteredObject(centeredObject);
    }
    public override void AfterSetCenteredObject(GameObject centeredObject)
    {
        base.AfterSetCenteredObject(centeredObject);
        ChooseRide(centeredObject.transform.GetSiblingIndex());
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    bool mIsModelLoaded;
    //加载坐骑模型
    public void LoadModel()
    {
        if (mIsModelLoaded)
        {
            return;
        }

        // Existing children abort the build with mIsModelLoaded left false, so a later LoadModel
        // call tries again.
        if (transform.childCount != 0)
        {
            Debug.Log("Error");
            return;
        }

        // Container i holds the prefab of Ride.rideDatas[i], so a container's sibling index
        // matches the mount's position in the data list.
        for (int i = 0; i < Ride.rides.Count; i++)
        {
            //增加坐骑承载模型
            GameObject container = ExClass.AddChild(gameObject, "Ride" + i, typeof(BoxCollider), typeof(UIDragScrollView), typeof(CenterOnClick));
            BoxCollider collider = container.GetComponent<BoxCollider>();
            collider.isTrigger = true;
            collider.center = new Vector3(0, 80, 0);
            collider.size = new Vector3(130, 200, 0);

            //加载坐骑模型
            var obj = Resources.Load("Prefabs/" + Ride.rideDatas[i].modelResourcePath);
            var go = Instantiate(obj) as GameObject;
            ExClass.AddChild(container, go);
            // Scale and a 30-degree tilt about the X axis are applied after the model is parented
            // under its container.
            go.transform.localScale = new Vector3(70f, 70f, 70f);
            go.transform.localRotation = Quaternion.Euler(-30f, 0, 0);
        }

        mIsModelLoaded = true;
    }

    //重置
    public void Rest()
    {
        // Writes -1 to the CurRide preference only; SelectedRideId is left unchanged.
        PlayerPrefs.SetInt("CurRide", -1);
    }

    public override void EnableBind()
    {
        base.EnableBind();
    }

    public override void DisableBind()
    {
        base.DisableBind();
    }

    public void PlayJump()
    {
    }

    public void PlayIdle()
    {
    }

    public void OnRideListChange(byte[] name, string op)
    {
        ChangeDataFromServer();
    }


    public void SetOpType(JiaoSeAllUIItem.ItemType itemType)
    {
        btnOp.GetComponent<JiaoSeAllUIItem>().SetItemType(itemType);
    }



    public void ChooseRide(int id)
    {
    }
}
