/*
 * Leaves the outfit page for the role page: ChangeToJueSeAll resets the carousel and previews,
 * then the panels, players and tip are toggled.
 */
using UnityEngine;
using ALLGameTables;

public class EnterHuanZhuang : MonoBehaviour {


    public GameObject m_Tips;

    public GameObject m_ALLPlayers;

    public GameObject m_JueShe;
    public GameObject m_HuanZhuang;


    public void EnterJueShe()
    {
        ChangeToCloth.Instance.ChangeToJueSeAll();
        m_JueShe.SetActive(true);
        m_HuanZhuang.SetActive(false);
        m_ALLPlayers.SetActive(true);
        m_Tips.SetActive(false);
    }

}
