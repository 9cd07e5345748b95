/*
 * On Start, fills this object's UIGrid with nine VIP entries. Position 7 is the fuzhuang prefab.
 * The other eight are item prefabs whose VipItem sprite is img_wenzi3_ plus the position, such as
 * img_wenzi3_5. Each gets scale one, and Reposition lays out the grid at the end.
 */
using UnityEngine;

public class HuangJinGrid : MonoBehaviour 
{
    /// <summary>
    /// VIP礼包布局
    /// </summary>
	private GameObject m_Grid;

	private string m_spriteName = "img_wenzi3_";

	// Use this for initialization
	
	[ContextMenu("Generate")]
	void Start () 
	{
	    m_Grid = transform.gameObject;
	    for (int i = 1; i != 10; ++i)
	    {
	        if (i == 7)
	        {
	            GameObject prefab = Instantiate(Resources.Load("UI/Vip/fuzhuang")) as GameObject;
	            m_Grid.AddChild(prefab);
                prefab.transform.localScale = new Vector3(1, 1, 1);
	        }
	        else
	        {
                GameObject prefab = Instantiate(Resources.Load("UI/Vip/item")) as GameObject;
                string spriteName = m_spriteName + i;
                prefab.GetComponent<VipItem>().SetSprite(spriteName);
                m_Grid.AddChild(prefab);
                prefab.transform.localScale = new Vector3(1, 1, 1);
	        }
	        
	    }
	    m_Grid.GetComponent<UIGrid>().Reposition();
	} 
}
