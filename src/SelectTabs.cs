/*
 * Highlights one of four character tabs and shows or hides a lock overlay on each. Tab n is the
 * child "Sprite0n". Its highlight child adds a 1 to that name, and its lock overlay adds a 2.
 * Start stores the centre player's ID plus one, then hides the lock overlay of every role listed
 * in QRoleData.
 */
using UnityEngine;

public class SelectTabs : MonoBehaviour {

    public static SelectTabs Instance;
    GameObject sprite;
    string sprite0;
    string sprite00;
    GameObject TabBK;

    int n_Index = 1; // 当前的 角色Index
    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
    void Start()
    {
        n_Index = BasePlayerCircle.Instance.GetCenterPlayerID()+1;
        InitTab();
    }
  
	public void SelectTab(int nIndex)
	{
		
		// Only tabs 1 to 4 exist: the chosen tab is highlighted and the other three are cleared,
		// so an index outside 1–4 clears all four.
		for (int i=1; i<5; i++) {

            if (i == nIndex)
            {
                Set(i);
            }
            else
            {
                Revert(i);
            }
		}
	
	}

    void Revert(int nIndex)
    {
        sprite0 = "Sprite0" + nIndex;
        sprite = transform.FindChild(sprite0).gameObject;

        // Adding an int to a string concatenates, so tab 3 gives "Sprite03" and its highlight
        // child "Sprite031".
        sprite00 = sprite0 + 1;
        TabBK = sprite.transform.FindChild(sprite00).gameObject;

        TabBK.SetActive(false);
    }

    void Set(int mIndex)
    {
        sprite0 = "Sprite0" + mIndex;
        sprite = transform.FindChild(sprite0).gameObject;
        sprite00 = sprite0 + 1;
        TabBK = sprite.transform.FindChild(sprite00).gameObject;
        TabBK.SetActive(true);
    }

    public void SetLock(int mIndex)
    {
        sprite0 = "Sprite0" + mIndex;
        sprite = transform.FindChild(sprite0).gameObject;
        sprite00 = sprite0 + 2;
        TabBK = sprite.transform.FindChild(sprite00).gameObject;
        TabBK.SetActive(true);
    }

    public void SetUnLock(int mIndex)
    {
        sprite0 = "Sprite0" + mIndex;
        sprite = transform.FindChild(sprite0).gameObject;
        sprite00 = sprite0 + 2;
        TabBK = sprite.transform.FindChild(sprite00).gameObject;
        TabBK.SetActive(false);
    }
    public void InitTab()
    {
        for (int i = 0; i < QRoleData.Roles.Count; i++)
        {
            SetUnLock(QRoleData.Roles[i].I_RoleId);
        }
    }
}
