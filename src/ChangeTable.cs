/*
 * Drives one ranking tab button. Start assigns its pressed and released sprites and its panel
 * index from m_type, then presses the tab if GameMessageMgr asked for it. PressDown and
 * RevertScale switch the sprite and the chosen flag, and PressDown also tells RankingParas which
 * panel to show.
 */
using UnityEngine;


public class ChangeTable : MonoBehaviour {

    [HideInInspector]
    public int iShowingIndex;

    public TabType m_type;

    private bool m_bChosen;
    private int iIndex;
    private string PressSpriteName;
    private string UpSpriteName;
    public GameObject background;
    
    // Use this for initialization
    void Start ()
    {
        switch (m_type)
        {
            case TabType.ScoreTab:
                PressSpriteName = "Paih_butt_04";
                UpSpriteName = "Paih_butt_04_01";
                iIndex = 0;
                // The score tab starts out chosen, so a PressDown aimed at it returns early.
                m_bChosen = true;
                break;
            case TabType.MeiLiTab:
                PressSpriteName = "Paih_butt_05";
                UpSpriteName = "Paih_butt_05_01";
                iIndex = 1;
                m_bChosen = false;
                break;
            case TabType.CaiFuTab:
                PressSpriteName = "Paih_butt_06";
                UpSpriteName = "Paih_butt_06_01";
                iIndex = 2;
                m_bChosen = false;
                break;
            case TabType.HaoYouTab:
                PressSpriteName = "Paih_butt_07";
                UpSpriteName = "Paih_butt_07_01";
                iIndex = 3;
                m_bChosen = false;
                break;
            default:
                break;
        }
        // When coming from the friends view, the requested tab is forced to 3. Whichever tab
        // matches the request consumes it by resetting it to 0.
        if (GameMessageMgr.Instance.friendToranking)
        {
            GameMessageMgr.Instance._rankIUTabIndex = 3;
        }
        if (GameMessageMgr.Instance._rankIUTabIndex == (int)m_type)
        {
            PressDown();

            GameMessageMgr.Instance._rankIUTabIndex = 0;
        }
    }

    public void PressDown()
    {
        // Repeat presses on the selected tab do nothing.
        if(m_bChosen)
        {
            return;
        }
        m_bChosen = true;

        GetComponent<UIButton>().normalSprite = PressSpriteName;

        background.GetComponent<RankingParas>().HideAndShowBtn(iIndex);
    }

    // 按下后的时候将按钮还原到初始状态
    public void RevertScale()
    {
        if(!m_bChosen)
        {
            return;
        }
        GetComponent<UIButton>().normalSprite = UpSpriteName;
        m_bChosen = false;
    }
}
