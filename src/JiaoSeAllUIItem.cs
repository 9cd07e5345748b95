/*
 * A clickable NGUI button whose ItemType decides both its look and its click action. JiaoSeAllUI
 * calls SetItemType to change the sprite, enabled state and price label. OnClick either switches
 * JiaoSeAllUI's tab (setting tabType before calling Fresh*) or sends the ride or pet choice
 * through JiaoSheNet, using the ids that Show*Info stored there. Every Op_* case reads
 * JiaoSeAllUI.Instance.tabType, so the same item type behaves differently on each tab.
 */
using UnityEngine;
using MyNet;

[RequireComponent(typeof(UIButton))]
public class JiaoSeAllUIItem : MonoBehaviour
{
    public enum ItemType
    {
        Role, // 角色
        Pet, // 宠物
        Ride, // 坐骑
        Back, // 返回
        Op_Used, // 使用中
        Op_Buy, // 购买
        Op_Use, // 使用
        Op_Upgrade, // 升级
        Pet_Show, // 提示
        Op_Rest,  // 休息
        QQ_FullLevel, // 满级
    }

	private UIButton mUIButton;
    private MyNet.SocketClient mSocketClient;

    public ItemType itemType;

    //用于更新UI
    public void SetItemType(ItemType item)
    {
        // SetItemType can run before OnEnable has cached the button, for example while this object
        // is still inactive, so the button is fetched here if needed.
        if (mUIButton == null)
        {
            mUIButton = GetComponent<UIButton>();
        }
        itemType = item;
        if (item == ItemType.Op_Used)
        {
            mUIButton.normalSprite = "butt_shiyongzhong_01";
            mUIButton.enabled = false;

            //让坐骑的“使用”按钮能被点击
            if (JiaoSeAllUI.Instance.tabType == JiaoSeAllUI.TabType.Ride)
            {
                mUIButton.enabled = true;
                mUIButton.normalSprite = "butt_shiyongzhong_01";
            }
            else
            {
                mUIButton.normalSprite = "butt_shiyongzhong_01";
                mUIButton.enabled = false;
            }
        }
        else if (item == ItemType.QQ_FullLevel)
        {
            // Full level hides the whole button object instead of changing its sprite.
            mUIButton.transform.gameObject.SetActive(false);
        }
        else if (item == ItemType.Op_Use)
        {
            mUIButton.enabled = true;
            mUIButton.normalSprite = "butt_shiyong_01";

        }
        else if (item == ItemType.Op_Rest)
        {
            mUIButton.enabled = true;
            mUIButton.normalSprite = "butt_xiuxi_01";
        }
        //升级情况
        else if (item == ItemType.Op_Upgrade)
        {
            mUIButton.enabled = true;
            mUIButton.normalSprite = "butt_shengji_01";
            UILabel label = mUIButton.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                // CenterPetId indexes PetTables. Level 1 uses UpgradePrice[0] and level 2 uses
                // UpgradePrice[1]; any other level shows 0.
                int selectedId = JiaoSheNet.m_Instance.CenterPetId;
                int level = JiaoSheNet.m_Instance.CenterPetLevel;
                //技能ID
                int skillId = ALLGameTables.ReadAllTables.Instance.PetTables[selectedId].Skill1;
                int upgradePrice = 0;

                //升级1-2：查表的第一个
                if (level == 1)
                {
                    upgradePrice = ALLGameTables.ReadAllTables.Instance.PetSkillTables[skillId].UpgradePrice[0];
                }
                //升级2-3：查表的第二个
                else if (level == 2)
                {
                    upgradePrice = ALLGameTables.ReadAllTables.Instance.PetSkillTables[skillId].UpgradePrice[1];
                }

                label.text = "" + upgradePrice;
            }
        }
        //购买情况
        else if (item == ItemType.Op_Buy)
        {
            mUIButton.enabled = true;
            mUIButton.normalSprite = "butt_goumai_01";
            mUIButton.GetComponentInChildren<UILabel>().enabled = true;

            // The role price comes from ChooseModelController.SelectedRoleIndex and the ride price
            // from Ride.curRide. On the pet tab the label text is left for ShowPetInfo to fill.
            if (JiaoSeAllUI.Instance.tabType == JiaoSeAllUI.TabType.Role)
            {
                //根据中间角色购买按钮显示对应的京币或待币
                mUIButton.GetComponentInChildren<UILabel>().text = Role.models[ChooseModelController.Instance.SelectedRoleIndex].m_Price.ToString();
            }
            else if (JiaoSeAllUI.Instance.tabType == JiaoSeAllUI.TabType.Ride)
            {
                mUIButton.GetComponentInChildren<UILabel>().text = Ride.curRide.price.ToString();
            }

        }
    }


    void Start()
    {
        
	}

    void OnEnable()
    {
        // Caches the button and the socket client each time the object becomes active.
        mUIButton = GetComponent<UIButton>();
        mSocketClient = SocketClient.Instance;
    }
	
	void Disable()
	{
	
	}

    private void PlayChosen()
    {
    }

    void OnClick()
    {
        switch (itemType)
        {
            // 换标签
            case ItemType.Role:
                // tabType is set before Fresh* because Show*Info returns early unless the tab
                // already matches.
                JiaoSeAllUI.Instance.tabType = JiaoSeAllUI.TabType.Role;
                JiaoSeAllUI.Instance.FreshFirstRole();
                break;
            case ItemType.Ride:
                JiaoSeAllUI.Instance.tabType = JiaoSeAllUI.TabType.Ride;
                JiaoSeAllUI.Instance.FreshFirstRide();
                break;
            case ItemType.Pet :
                JiaoSeAllUI.Instance.tabType = JiaoSeAllUI.TabType.Pet;
                JiaoSeAllUI.Instance.FreshFirstPet();
                break;
            case ItemType.Back:
                // Unlike JiaoSeAllUI's return button, this path does not call
                // ChangeToCloth.CloseCloth.
                UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
                break;

            #region 操作按钮
            case ItemType.Pet_Show:
                break;
            //升级按钮选择
            case ItemType.Op_Upgrade:
                int selectedPetID = JiaoSheNet.m_Instance.CenterPetId;
                break;
            case ItemType.Op_Rest:
                if (JiaoSeAllUI.Instance.tabType == JiaoSeAllUI.TabType.Pet)
                {
                    // -1 is the same value ShowPetInfo treats as "no current pet".
                    JiaoSheNet.m_Instance.SendCurPet(-1);
                }
                break;
            case ItemType.Op_Use:
                //角色使用
                if (JiaoSeAllUI.Instance.tabType == JiaoSeAllUI.TabType.Role)
                {
                    int selectedRoleId = JiaoSheNet.m_Instance.CenterRoleId;
                }
                else if (JiaoSeAllUI.Instance.tabType == JiaoSeAllUI.TabType.Ride)
                {
	                //坐骑使用
                    int selectCarId = JiaoSheNet.m_Instance.CenterRideCarId;//选中坐骑的carid
                    // Sends the carId that ShowRideInfo stored for the centred ride.
                    JiaoSheNet.m_Instance.SendCurRide(selectCarId);
                }
                else if (JiaoSeAllUI.Instance.tabType == JiaoSeAllUI.TabType.Pet)
                {
                    int selected = JiaoSheNet.m_Instance.CenterPetId;
                    JiaoSheNet.m_Instance.SendCurPet(selected);
                }
                break;
            case ItemType.Op_Used:
                if (JiaoSeAllUI.Instance.tabType == JiaoSeAllUI.TabType.Ride)
                {
                    // Clicking the in-use ride button sends -1, the value ShowRideInfo treats as
                    // no ride in use.
                    JiaoSheNet.m_Instance.SendCurRide(-1);

                }
                break;
            //购买按钮选择
            case ItemType.Op_Buy:
                //角色    
                if (JiaoSeAllUI.Instance.tabType == JiaoSeAllUI.TabType.Role)
                {
                    int selectedEquipId = JiaoSheNet.m_Instance.CenterRoleEquipID;
                }
                //坐骑
                else if (JiaoSeAllUI.Instance.tabType == JiaoSeAllUI.TabType.Ride)
                {
                    int selectedRideId = JiaoSheNet.m_Instance.CenterRideEquipID;
                }
                //宠物
                else if (JiaoSeAllUI.Instance.tabType == JiaoSeAllUI.TabType.Pet)
                {
                    int selectedPetId = JiaoSheNet.m_Instance.CenterPetEquipID;
                }

                break;
            default:
                break;
            #endregion
        }
    }
}
