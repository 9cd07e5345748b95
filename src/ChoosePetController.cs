/*
 * Builds a pet carousel once and lets the player pick from it. Awake calls LoadModel, which moves
 * the current role's choose model under rolePos and hides it at zero scale. It then adds one
 * clickable, draggable container per pet, each holding an instantiated prefab. Show and CancelShow
 * reveal or hide that role by scale alone, and centering a container sends its sibling index to
 * ChoosePet and then calls PlayIdle.
 */
using UnityEngine;
using System.Collections;

public class ChoosePetController : ChooseControllerBase {
    public UILabel lblName;
    public UILabel lblDescription;
    public GameObject btnOp;
    public GameObject btnUse;

    public Transform rolePos;
    [HideInInspector]
    public int CurPetId;
    [HideInInspector]
    public int SelectedPetId;
    /// <summary>
    /// Computed as SelectedPetId minus 5000, so 5002 maps to index 2.
    /// </summary>
    public int SelectedPetIndex
    {
        get
        {
            return SelectedPetId - 5000;
        }
    }

    public static ChoosePetController Instance;

    void Awake()
    {
        Instance = this;
        LoadModel();
    }

    bool mIsModelLoaded;
    //加载宠物模型
    public void LoadModel()
    {
        if (mIsModelLoaded)
        {
            return;
        }

        mCurRoleTransform = Role.curModel.chooseModel.transform;
        mCurRoleTransform.parent = rolePos;
        mCurRoleTransform.localPosition = Vector3.zero;
        mCurRoleTransform.localScale = new Vector3(0f, 0f, 0f);//隐藏人物起来

        // If the carousel already has children, building stops without setting mIsModelLoaded, so
        // a later call moves the role model again and retries; the role is reparented even when
        // this check aborts.
        if (transform.childCount != 0)
        {
            Debug.Log("Error");
            return;
        }

        // Containers are created in pet order, so container i sits at sibling index i; the loop
        // counts Pet.pets but reads the prefab path from Pet.petDatas[i], which needs at least as
        // many entries.
        for (int i = 0; i < Pet.pets.Count; i++)
        {
            //增加宠物承载模型
            GameObject container = ExClass.AddChild(gameObject, "Pet" + i, typeof(BoxCollider), typeof(UIDragScrollView), typeof(CenterOnClick));
            BoxCollider collider = container.GetComponent<BoxCollider>();
            collider.isTrigger = true;
            // With a center at y 80 and a height of 200, the click area spans y from -20 to 180 in
            // local units.
            collider.center = new Vector3(0, 80, 0);
            collider.size = new Vector3(130, 200, 0);

            //加载宠物模型
            var obj = Resources.Load("Prefabs/" + Pet.petDatas[i].modelResourcePath);
            var go = Instantiate(obj) as GameObject;
            go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            ExClass.AddChild(container, go);
        }

        mIsModelLoaded = true;
    }

    Transform mCurRoleTransform;
    public override void BeforeSetCenteredObject(GameObject centeredObject)
    {
        base.BeforeSetCenteredObject(centeredObject);
    }
    public override void AfterSetCenteredObject(GameObject centeredObject)
    {
        base.AfterSetCenteredObject(centeredObject);
        ChoosePet(centeredObject.transform.GetSiblingIndex());
        PlayIdle();
    }

    //显示人物
    public void Show()
    {
        // Scale, not SetActive, toggles visibility, so the role object stays active while hidden
        // at zero scale.
        mCurRoleTransform.localScale = new Vector3(100f, 100f, 100f);
    }

    //取消人物显示
    public void CancelShow()
    {
        mCurRoleTransform.localScale = new Vector3(0f, 0f, 0f);
    }

    //重置
    public void Rest()
    {
        PlayerPrefs.SetInt("CurPet", -1);
    }

    public override void Start()
    {
        base.Start();
    }

    public override void OnEnable()
    {
        Recenter();

        base.OnEnable();
    }

    /// <summary>
    /// Waits one frame before centering on child id; it must be run through StartCoroutine, and id
    /// must be below childCount.
    /// </summary>
    IEnumerator CenterOn(int id)
    {
        yield return null;
        CenterOn(transform.GetChild(id));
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

    public void OnPetListChange(byte[] name, string op)
    {
        ChangeDataFromServer();
    }


    public void SetOpType(JiaoSeAllUIItem.ItemType itemType)
    {
        btnOp.GetComponent<JiaoSeAllUIItem>().SetItemType(itemType);
    }



    public void ChoosePet(int id)
    {
    }
}
