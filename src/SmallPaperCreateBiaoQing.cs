/*
 * Builds the emoticon picker at start-up. InitConfig reads the row and column counts and the
 * spacing from BiaoQing.ini. Start then creates one prefab per cell, lays out the grid from the
 * top-left corner and names each cell's sprite after its index. If the ini file fails to load, the
 * counts stay 0 and no cells are made.
 */
using UnityEngine;

/// <summary>
/// ini 配置的 表情数目
/// </summary>
public class SmallPaperCreateBiaoQing : MonoBehaviour
{
    GameObject m_obj;
    int hang;
    int lie;
    int m_YDis;
    int m_XDis;

    void Start()
    {
        m_obj = transform.gameObject;
        InitConfig();
        // Cell (i, j) is placed at x = -205 + j*m_XDis and y = 156 - i*m_YDis. With a spacing of
        // 70, row 1, column 2 lands at (-65, 86).
        int tempX = -205;
        int tempY = 156;
        for (int i = 0; i < hang; i++)
        {
            for (int j = 0; j < lie; j++)
            {
                GameObject tempbiaoqing = Instantiate(Resources.Load("UI/SmallPaper/0")) as GameObject;
                ExClass.AddChild(m_obj, tempbiaoqing);
                if (i % 1 == 0)
                {
                    int tempDis = tempY - i * m_YDis;
                    tempbiaoqing.transform.localPosition = new Vector3(tempX + j * m_XDis, tempDis, 0);
                }
                tempbiaoqing.transform.localScale = new Vector3(1f, 1f, 1f);
                tempbiaoqing.transform.parent = transform;
                // Cells are numbered row by row. With 4 columns, row 1, column 2 is sprite 6, and
                // that name is what SmallPaperBiaoQingItemClick passes on when the cell is
                // clicked.
                int tempid = lie * i + j;
                tempbiaoqing.GetComponent<UISprite>().spriteName = string.Empty + tempid;
                tempbiaoqing.GetComponent<UIButton>().normalSprite = string.Empty + tempid;

            }
        }
    }

    void InitConfig()
    {
        IniReader mIniReader = new IniReader("BiaoQing/BiaoQing.ini");
        if (mIniReader.LoadFromFile())
        {
            string sectionName = "BiaoQing";
            hang = mIniReader.ReadInteger(sectionName, "hang", 4);
            lie = mIniReader.ReadInteger(sectionName, "lie", 4);
            m_XDis = mIniReader.ReadInteger(sectionName, "m_XDis", 70);
            m_YDis = mIniReader.ReadInteger(sectionName, "m_YDis", 70);
        }
    }
}
