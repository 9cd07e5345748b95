/*
 * Lays out the lobby emoticon picker at start as a grid of prefab copies, sized and spaced by
 * BiaoQing/BiaoQing.ini.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateBiaoQing : MonoBehaviour {
	
	public GameObject m_obj;

	private int hang;
	private int lie;
	private int m_YDis;
	private int m_XDis;

	/// <summary>
	/// If the ini does not load, the fields stay 0 and no icon is created.
	/// </summary>
	void Start () {

        InitConfig();
		int initX=-205;
		int initY=156;
		for (int i=0; i<hang; i++) {
			for (int j = 0; j < lie; j++) {
				GameObject g2 = Instantiate (Resources.Load ("BiaoQing/0")) as GameObject;
				m_obj.AddChild(g2);
				if (i%1==0)
				{
					int seperateY=initY-i*m_YDis;
					g2.transform.localPosition = new Vector3(initX+j*m_XDis,seperateY,0);//添加坐标
				}
				g2.transform.localScale = new Vector3 (1, 1, 1);//初始化大小
				g2.transform.parent = this.transform;
				// Row-major index: with 4 columns, row 1 column 2 gives 6, placed at (-65, 86)
				// with 70 spacing.
				int index=j+i*lie;
				g2.GetComponent<UISprite>().spriteName=""+index;
				g2.GetComponent<UIButton>().normalSprite=""+index;
			}
		}
	}

    void InitConfig()
    {
        IniReader iniReader = new IniReader("BiaoQing/BiaoQing.ini");
        if (iniReader.LoadFromFile())
        {
            string key = "BiaoQing";
            hang = iniReader.ReadInteger(key, "hang", 4);
            lie = iniReader.ReadInteger(key, "lie", 4);
            m_XDis = iniReader.ReadInteger(key, "m_XDis", 70);
            m_YDis = iniReader.ReadInteger(key, "m_YDis", 70);
        }
    }

}
