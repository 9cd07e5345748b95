/*
 * Instantiates nine UI/Vip/item prefabs with sprite names suffixed 1 to 9 and parents them under
 * this object. It then calls UIGrid.Reposition once, after all items exist, so they are laid out
 * together.
 */
using UnityEngine;

public class QingTongGrid : MonoBehaviour 
{
    //生成的物体的父物体
    GameObject m_Grid = null;
	string m_spriteName = "img_wenzi1_";
    //生成物体
    [ContextMenu("Generate")]
    void Start()
    {
        m_Grid = transform.gameObject;
        for (int i = 1; i != 10; i++)
        {
            GameObject obj = GameObject.Instantiate(Resources.Load("UI/Vip/item")) as GameObject;
			string text = m_spriteName + i;
            obj.GetComponent<VipItem>().SetSprite(text);
            ExClass.AddChild(m_Grid, obj);
            obj.transform.localScale = new Vector3(1f,1f,1f);
        }
		m_Grid.GetComponent<UIGrid>().Reposition();
    }
}
