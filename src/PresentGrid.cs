/*
 * Fills a gift shop grid with one PresentItem row per entry of the table chosen by PresentType.
 * Start runs after Awake has set Instance and picks one builder. Each builder loads the
 * PresentItem prefab per table entry, copies the entry into a OnePresent, hands it to the row's
 * SetItem and attaches the row under this object, then repositions the grid once. Man, Woman, Fly
 * and Pet entries take their text from TextTables and their currency, price and atlas from the
 * EquipTables record named by EquipID. Item entries carry these on the shop record itself.
 */
using UnityEngine;
using System.Collections.Generic;
using ALLGameTables;
using SimpleJSON;

public class PresentGrid : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, before Start fills the grid.
    /// </summary>
    public static PresentGrid Instance;

    List<GameObject> mGoodsList = new List<GameObject>();
    /// <summary>
    /// This object itself; it is assigned in Start before any builder runs, since every builder
    /// attaches rows to it.
    /// </summary>
    GameObject m_Grid;

    void Awake() 
    {
        Instance = this;
    }
	void Start () 
    {
        m_Grid = transform.gameObject;
        // Only one category is built per grid; an unlisted value builds nothing.
        switch (PresentType)
        {
            case PresentGridType.Man:
                SetManlist();
                break;
            case PresentGridType.Woman:
                SetWomanlist();
                break;
            case PresentGridType.Fly:
                SetFlylist();
                break;
            case PresentGridType.Pet:
                SetPetlist();
                break;
            case PresentGridType.Item:
                SetItemlist();
                break;
            default:
                break;
        }
        
	}
    void SetManlist()
    {
        ManGoodsList = new Dictionary<int, ALLGameTables.ItemTable>();
        // The list refers to the table held by ReadAllTables, and rows follow its key enumeration
        // order.
        ManGoodsList = ReadAllTables.Instance.ManPresentItemTable;
        foreach (int iIndex in ManGoodsList.Keys)
        {
            GameObject _childPresent = Instantiate(Resources.Load("UI/Shop/PresentItem")) as GameObject;
            OnePresent presentTmp = new OnePresent();
            presentTmp.ID = ManGoodsList[iIndex].ID;
            // Name and DesText are keys into TextTables, and the Chinese column is what gets
            // shown.
            presentTmp.Name = ReadAllTables.Instance.TextTables[ManGoodsList[iIndex].Name].Chinese;
            presentTmp.Icon = ManGoodsList[iIndex].Icon;
            presentTmp.Currency = ReadAllTables.Instance.EquipTables[ManGoodsList[iIndex].EquipID].Currency;
            presentTmp.Price = ReadAllTables.Instance.EquipTables[ManGoodsList[iIndex].EquipID].Price;
            presentTmp.Description = ReadAllTables.Instance.TextTables[ManGoodsList[iIndex].DesText].Chinese;
            presentTmp.type = PresentGridType.Man;
            // NetType tags the category: 2 for Man and Woman, 1 for Fly, 0 for Pet and 3 for Item.
            presentTmp.NetType = 2;
            presentTmp.Atlas = ReadAllTables.Instance.EquipTables[ManGoodsList[iIndex].EquipID].Atlas;
            _childPresent.GetComponent<PresentItem>().SetItem(presentTmp);
            ExClass.AddChild(m_Grid, _childPresent);
            // Scale is forced back to 1 after attaching.
            _childPresent.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        // A single Reposition after the loop lays out all the new rows at once.
        m_Grid.GetComponent<UIGrid>().Reposition();
    }
    void SetWomanlist()
    {
        WomanGoodsList = new Dictionary<int, ALLGameTables.ItemTable>();
        // Same steps as SetManlist, but reading the woman gift table and tagging the rows as
        // Woman.
        WomanGoodsList = ReadAllTables.Instance.WomanPresentItemTable;
        foreach (int iIndex in WomanGoodsList.Keys)
        {
            GameObject _childPresent = Instantiate(Resources.Load("UI/Shop/PresentItem")) as GameObject;
            OnePresent presentTmp = new OnePresent();
            presentTmp.ID = WomanGoodsList[iIndex].ID;
            presentTmp.Name = ReadAllTables.Instance.TextTables[WomanGoodsList[iIndex].Name].Chinese;
            presentTmp.Icon = WomanGoodsList[iIndex].Icon;
            presentTmp.Currency = ReadAllTables.Instance.EquipTables[WomanGoodsList[iIndex].EquipID].Currency;
            presentTmp.Price = ReadAllTables.Instance.EquipTables[WomanGoodsList[iIndex].EquipID].Price;
            presentTmp.Description = ReadAllTables.Instance.TextTables[WomanGoodsList[iIndex].DesText].Chinese;
            presentTmp.type = PresentGridType.Woman;
            presentTmp.NetType = 2;
            presentTmp.Atlas = ReadAllTables.Instance.EquipTables[WomanGoodsList[iIndex].EquipID].Atlas;
            _childPresent.GetComponent<PresentItem>().SetItem(presentTmp);
            ExClass.AddChild(m_Grid, _childPresent);
            _childPresent.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        m_Grid.GetComponent<UIGrid>().Reposition();
    }
    void SetFlylist()
    {
        // Fly gifts come from FlyPresentItemTable and are tagged Fly with NetType 1.
        FlyGoodsList = new Dictionary<int, ALLGameTables.CarTable>();
        FlyGoodsList = ReadAllTables.Instance.FlyPresentItemTable;
        foreach (int iIndex in FlyGoodsList.Keys)
        {
            GameObject _childPresent = Instantiate(Resources.Load("UI/Shop/PresentItem")) as GameObject;
            OnePresent presentTmp = new OnePresent();
            presentTmp.ID = FlyGoodsList[iIndex].ID;
            presentTmp.Name = ReadAllTables.Instance.TextTables[FlyGoodsList[iIndex].Name].Chinese;
            // Fly and Pet records supply the icon through NameIcon rather than Icon.
            presentTmp.Icon = FlyGoodsList[iIndex].NameIcon;
            presentTmp.Currency = ReadAllTables.Instance.EquipTables[FlyGoodsList[iIndex].EquipID].Currency;
            presentTmp.Price = ReadAllTables.Instance.EquipTables[FlyGoodsList[iIndex].EquipID].Price;
            presentTmp.Description = ReadAllTables.Instance.TextTables[FlyGoodsList[iIndex].DesText].Chinese;
            presentTmp.type = PresentGridType.Fly;
            presentTmp.NetType = 1;
            presentTmp.Atlas = ReadAllTables.Instance.EquipTables[FlyGoodsList[iIndex].EquipID].Atlas;
            _childPresent.GetComponent<PresentItem>().SetItem(presentTmp);
            ExClass.AddChild(m_Grid, _childPresent);
            _childPresent.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        m_Grid.GetComponent<UIGrid>().Reposition();
    }
    void SetPetlist()
    {
        PetGoodsList = new Dictionary<int, ALLGameTables.PetTable>();
        // Pet gifts follow the same path as Fly, tagged Pet with NetType 0.
        PetGoodsList = ReadAllTables.Instance.PetPresentItemTable;
        foreach (int iIndex in PetGoodsList.Keys)
        {
            GameObject _childPresent = Instantiate(Resources.Load("UI/Shop/PresentItem")) as GameObject;
            OnePresent presentTmp = new OnePresent();
            presentTmp.ID = PetGoodsList[iIndex].ID;
            presentTmp.Name = ReadAllTables.Instance.TextTables[PetGoodsList[iIndex].Name].Chinese;
            presentTmp.Icon = PetGoodsList[iIndex].NameIcon;
            presentTmp.Currency = ReadAllTables.Instance.EquipTables[PetGoodsList[iIndex].EquipID].Currency;
            presentTmp.Price = ReadAllTables.Instance.EquipTables[PetGoodsList[iIndex].EquipID].Price;
            presentTmp.Description = ReadAllTables.Instance.TextTables[PetGoodsList[iIndex].DesText].Chinese;
            presentTmp.type = PresentGridType.Pet;
            presentTmp.NetType = 0;
            presentTmp.Atlas = ReadAllTables.Instance.EquipTables[PetGoodsList[iIndex].EquipID].Atlas;
            _childPresent.GetComponent<PresentItem>().SetItem(presentTmp);
            ExClass.AddChild(m_Grid, _childPresent);
            _childPresent.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        m_Grid.GetComponent<UIGrid>().Reposition();
    }
    void SetItemlist()
    {
        ItemGoodsList = new Dictionary<int, ALLGameTables.ShopTable>();
        ItemGoodsList = ReadAllTables.Instance.ItemPresentItemTable;
        foreach (int iIndex in ItemGoodsList.Keys)
        {
            GameObject _childPresent = Instantiate(Resources.Load("UI/Shop/PresentItem")) as GameObject;
            OnePresent presentTmp = new OnePresent();
            presentTmp.ID = ItemGoodsList[iIndex].ID;
            presentTmp.Name = ReadAllTables.Instance.TextTables[ItemGoodsList[iIndex].NameText].Chinese;
            // Item entries look up their icon and atlas in JsonReadClass.mSpecialItemMap by
            // ItemID. They take currency, price and description directly from the shop record, and
            // only the name goes through TextTables, via NameText.
            presentTmp.Icon = JsonReadClass.Instance.mSpecialItemMap[ItemGoodsList[iIndex].ItemID].Icon;
            presentTmp.Currency = ItemGoodsList[iIndex].Currency;
            presentTmp.Price = ItemGoodsList[iIndex].Price;
            presentTmp.Description = ItemGoodsList[iIndex].Desc;
            presentTmp.type = PresentGridType.Item;
            presentTmp.NetType = 3;
            presentTmp.Atlas = JsonReadClass.Instance.mSpecialItemMap[ItemGoodsList[iIndex].ItemID].Atlas;
            _childPresent.GetComponent<PresentItem>().SetItem(presentTmp);
            ExClass.AddChild(m_Grid, _childPresent);
            _childPresent.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        m_Grid.GetComponent<UIGrid>().Reposition();
    }
    /// <summary>
    /// Each holds the table last loaded by its builder; only the one matching PresentType is ever
    /// filled.
    /// </summary>
    private Dictionary<int, ALLGameTables.ItemTable> ManGoodsList;
    private Dictionary<int, ALLGameTables.ItemTable> WomanGoodsList;
    private Dictionary<int, ALLGameTables.CarTable> FlyGoodsList;
    private Dictionary<int, ALLGameTables.PetTable> PetGoodsList;
    private Dictionary<int, ALLGameTables.ShopTable> ItemGoodsList;


    /// <summary>
    /// Chooses the catalogue in Start; changing it later does not rebuild the grid.
    /// </summary>
    public PresentGridType PresentType;
    public enum PresentGridType
    {
        Man = 0,
        Woman = 1,
        Fly = 2,
        Pet = 3,
        Item = 4
    };
}
