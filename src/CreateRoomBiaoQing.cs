/*
 * Lays out the room emoticon picker at start, like the lobby grid but from its own prefab and
 * origin, with sprites named Bq_butt_ plus a one-based index.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateRoomBiaoQing : MonoBehaviour
{

    public GameObject m_obj;

    private int hang;
    private int lie;
    private int m_YDis;
    private int m_XDis;

    void Start()
    {

        // Reads the same BiaoQing section as the lobby picker; if the file does not load, nothing
        // is created.
        InitConfig();
        int initX = -194;
        int initY = 158;
        for (int i = 0; i < hang; i++)
        {
            for (int j = 0; j < lie; j++)
            {
                GameObject g2 = Instantiate(Resources.Load("UI/WaitingRoom/Chat/0")) as GameObject;//实例化物体
                m_obj.AddChild(g2);
                if (i % 1 == 0)
                {
                    int seperateY = initY - i * m_YDis;
                    g2.transform.localPosition = new Vector3(initX + j * m_XDis, seperateY, 0);//添加坐标
                }
                g2.transform.localScale = new Vector3(1, 1, 1);//初始化大小
                g2.transform.parent = this.transform;
                // One-based index: row 0 column 0 gives Bq_butt_1; with 4 columns, row 1 column 2
                // gives Bq_butt_7 at (-54, 88).
                int index = lie * i + j + 1;
                // RoomBiaoQingItem sends this sprite name when the icon is clicked.
                g2.GetComponent<UISprite>().spriteName = "Bq_butt_" + index;
                g2.GetComponent<UIButton>().normalSprite = "Bq_butt_" + index;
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
