/*
 * 设置排行榜内容
 */
using UnityEngine;

public class SetRankState : MonoBehaviour
{
    public UILabel m_NameLable;
    public UILabel m_StateLable;

    public GameObject m_MineHead;

    //设置离你距离
    public void SetState(string name, bool eliminated, int DeltaMeter)
    {
        // Another player's row gets a white name, 已淘汰 when knocked out or else the distance in
        // metres, no own-head icon, and the Daoj_img_02 rank sprite.
        m_NameLable.text = name;
        m_NameLable.color = Color.white;
        if (eliminated)
        {
            m_StateLable.text = "已淘汰";
        }
        else
        {
            m_StateLable.text = DeltaMeter + "m";
        }
        m_MineHead.SetActive(false);
        m_StateLable.gameObject.SetActive(true);
        transform.FindChild("rank").GetComponent<UISprite>().spriteName = "Daoj_img_02";
    }

    //自己的排行
    public void SetMine(string name)
    {
        // The own row shows the fixed text 自己 in yellow with the head icon and no distance, and is
        // marked by the Daoj_img_03 rank sprite.
        m_NameLable.text = "自己";
        m_NameLable.color = Color.yellow;
        m_MineHead.SetActive(true);
        m_StateLable.gameObject.SetActive(false);

        transform.FindChild("rank").GetComponent<UISprite>().spriteName = "Daoj_img_03";
    }
}
