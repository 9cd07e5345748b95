/*
 * Spawns vehicle tiles under a page and lays them out row by row. Each tile is appended to the
 * shared FlyData.mFlyObjLists, which links it to its table entry by position.
 */
using UnityEngine;

class FlyCreateSmallItem : MonoBehaviour
{
    GameObject m_obj;

    int hang = 3;
    int lie = 3;

    int m_YDis = 140;
    int m_XDis = 150;

	// Use this for initialization
	void Start () 
    {
	}

    public void CreateSmallItem(GameObject _BigItem, int hang, int lie)
    {
        int x = -245;
        int y = 110;
        for (int h = 0; h < hang; h++)
        {
            for (int l = 0; l < lie; l++)
            {
                // Compares against the shared list, so the cap applies across all pages. The break
                // leaves only the column loop.
                if (FlyData.mFlyObjLists.Count >= FlyData.mDictCarTableOrders.Count)
                {
                    break;
                }
                GameObject SmallItem2 = Instantiate(Resources.Load("UI/JiaoSeAll/SmallFlyItem")) as GameObject;
                DontDestroyOnLoad(SmallItem2);
                ExClass.AddChild(_BigItem, SmallItem2);

                if (h % 1 == 0)
                {
                    // Row h, column l lands at (−245 + 150·l, 110 − 140·h), so column 2 of row 0
                    // sits at (55, 110).
                    int newY = y - h * m_YDis;
                    SmallItem2.transform.localPosition = new Vector3(x + l * m_XDis, newY, 0);
                }
                SmallItem2.transform.localScale = new Vector3(1, 1, 1);
                SmallItem2.transform.parent = transform;

                FlyData.mFlyObjLists.Add(SmallItem2);
            }
        }
    }
}
