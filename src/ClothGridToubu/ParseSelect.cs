/*
 * Builds a grid of clothing choices for one body part of the role now centered in the player
 * circle, and tracks which entry is highlighted. Awake sizes the Tab and itemSelect arrays to the
 * configured maximum equipment count. Start then picks the builder for the part, which
 * instantiates one item per clothing entry, records each in those arrays and in ChangeBuyManage's
 * matching tab array, and flags the part as built. HideAndShowSelect later moves the highlight
 * between entries by index.
 */
using System.Collections.Generic;
using UnityEngine;
using ALLGameTables;

namespace ClothGridToubu
{
    public class ParseSelect : MonoBehaviour
    {
        /// <summary>
        /// Static handle set in Awake; when several grids are alive it points to whichever one ran
        /// Awake last.
        /// </summary>
        public static ParseSelect Instance;
        /// <summary>
        /// Index of the highlighted entry; it starts at 0, so the first HideAndShowSelect call
        /// clears entry 0.
        /// </summary>
        [HideInInspector]
            public int iShowingIndex;
        public GameObject[] Tab;
        public GameObject[] itemSelect;
        public BodyPart type;
        private GameObject m_grid;
        /// <summary>
        /// Holds the array capacity from m_MaxEquipNum at first; the builder then overwrites it
        /// with the role's count for this part.
        /// </summary>
        private int Num;
        private int CenterId;
        void Awake()
        {
            m_grid = this.transform.gameObject;
            // The arrays are sized here, before Start, so a role's count for this part must not
            // exceed m_MaxEquipNum, or the Tab writes throw.
            Num = ReadAllTables.Instance.m_MaxEquipNum;
            Tab = new GameObject[Num];
            itemSelect = new GameObject[Num];
            Instance = this;
        }
        void Start()
        {
            // Read once here; the builders index RoleTables with CenterId plus one, the same
            // offset they apply to RoleID.
            CenterId = BasePlayerCircle.Instance.GetCenterPlayerID();
            // Only the three clothing parts build anything; any other BodyPart leaves the grid
            // empty and sets no flag.
            switch (type)
            {
                case BodyPart.Part_Toubu:
                    CreateToubu();
                    ChangeBuyManage.Instance.isCreateTouBu = true;
                    break;
                case BodyPart.Part_Shangyi:
                    CreateShangyi();
                    ChangeBuyManage.Instance.isCreateShangyi = true;
                    break;
                case BodyPart.Part_Xiayi:
                    CreateXiayi();
                    ChangeBuyManage.Instance.isCreateXiayi = true;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The old entry is cleared before iShowingIndex moves. Example: with 2 showing, a call
        /// with 5 cancels Tab[2], hides itemSelect[2], shows itemSelect[5] and stores 5. Passing
        /// the current index hides that highlight and then shows it again.
        /// </summary>
        public void HideAndShowSelect(int iChangingIndex)
        {
            GameObject go = Tab[iShowingIndex];
            go.GetComponent<ClothSelected>().CancleSelect();
            itemSelect[iShowingIndex].SetActive(false);
            itemSelect[iChangingIndex].SetActive(true);
            iShowingIndex = iChangingIndex;
        }
        private void CreateToubu()
        {
            // Role IDs are the centered player ID plus one; for example, center 0 uses role 1.
            int RoleID = BasePlayerCircle.Instance.GetCenterPlayerID() + 1;
            Num = ReadAllTables.Instance.RoleTables[CenterId + 1].Toubu;
            // The list needs at least Num entries, because equips[i] is read for every index below
            // Num.
            List<int> equips = PlayerBagControl.m_instance.GetHeadEquips(RoleID);
            for (int i = 0; i < Num; i++)
            {
                // Each entry is a fresh instance of the same prefab, and iIndex records its
                // position in Tab and itemSelect.
                GameObject go = Instantiate(Resources.Load("UI/JiaoSeAll/HeadItem")) as GameObject;
                go.GetComponent<ClothSelected>().iIndex = i;
                ExClass.AddChild(m_grid, go);
                go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                // Entry i and its Select highlight are stored at index i in Tab and itemSelect.
                if (i == 0)
                {
                    Tab[0] = go;
                    itemSelect[0] = go.GetComponent<ClothSelected>().Select;
                }
                else
                {
                    Tab[i] = go;
                    itemSelect[i] = go.GetComponent<ClothSelected>().Select;
                }
                int equipid = equips[i];
                // equipid is used as an item ID: its ItemTable Icon becomes the item's itemname,
                // and it is also kept as m_ItemId.
                go.GetComponent<ClothSelected>().itemname = ReadAllTables.Instance.ItemTables[equipid].Icon;
                go.GetComponent<ClothSelected>().m_ItemId = equipid;
                // ChangeBuyManage gets the same objects, so its TouBuTab must hold at least Num
                // slots.
                ChangeBuyManage.Instance.TouBuTab[i] = Tab[i];
            }
            // Reposition runs once, after all children are added, so the grid lays them out in a
            // single pass.
            m_grid.GetComponent<UIGrid>().Reposition();
        }
        /// <summary>
        /// Same steps as CreateToubu, but it uses the role's Shangyi count, GetShangyiEquips and
        /// ShangYiTab.
        /// </summary>
        private void CreateShangyi()
        {
            int RoleID = BasePlayerCircle.Instance.GetCenterPlayerID() + 1;
            Num = ReadAllTables.Instance.RoleTables[CenterId + 1].Shangyi;
            List<int> equips = PlayerBagControl.m_instance.GetShangyiEquips(RoleID);
            for (int i = 0; i < Num; i++)
            {
                GameObject go = Instantiate(Resources.Load("UI/JiaoSeAll/HeadItem")) as GameObject;
                go.GetComponent<ClothSelected>().iIndex = i;
                ExClass.AddChild(m_grid, go);
                go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                if (i == 0)
                {
                    Tab[0] = go;
                    itemSelect[0] = go.GetComponent<ClothSelected>().Select;
                }
                else
                {
                    Tab[i] = go;
                    itemSelect[i] = go.GetComponent<ClothSelected>().Select;
                }
                int equipid = equips[i];
                go.GetComponent<ClothSelected>().itemname = ReadAllTables.Instance.ItemTables[equipid].Icon;
                go.GetComponent<ClothSelected>().m_ItemId = equipid;
                ChangeBuyManage.Instance.ShangYiTab[i] = Tab[i];
            }
            m_grid.GetComponent<UIGrid>().Reposition();
        }
        /// <summary>
        /// Same steps as CreateToubu, but it uses the role's Xiayi count, GetXiayiEquips and
        /// XiaYiTab.
        /// </summary>
        private void CreateXiayi()
        {
            int RoleID = BasePlayerCircle.Instance.GetCenterPlayerID() + 1;
            Num = ReadAllTables.Instance.RoleTables[CenterId + 1].Xiayi;
            List<int> equips = PlayerBagControl.m_instance.GetXiayiEquips(RoleID);
            for (int i = 0; i < Num; i++)
            {
                GameObject go = Instantiate(Resources.Load("UI/JiaoSeAll/HeadItem")) as GameObject;
                go.GetComponent<ClothSelected>().iIndex = i;
                ExClass.AddChild(m_grid, go);
                go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                if (i == 0)
                {
                    Tab[0] = go;
                    itemSelect[0] = go.GetComponent<ClothSelected>().Select;
                }
                else
                {
                    Tab[i] = go;
                    itemSelect[i] = go.GetComponent<ClothSelected>().Select;
                }
                int equipid = equips[i];
                go.GetComponent<ClothSelected>().itemname = ReadAllTables.Instance.ItemTables[equipid].Icon;
                go.GetComponent<ClothSelected>().m_ItemId = equipid;
                ChangeBuyManage.Instance.XiaYiTab[i] = Tab[i];
            }
            m_grid.GetComponent<UIGrid>().Reposition();
        }
    }
}
