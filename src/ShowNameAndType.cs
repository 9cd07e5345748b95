/*
 * Puts AdminTools' current tip name into the child NameLabel each time the object is enabled. The
 * label is looked up once in Awake.
 */
using UnityEngine;

public class ShowNameAndType : MonoBehaviour 
{
    UILabel m_NameLable;
    UISprite m_GameType;

    void Awake()
    {
        m_NameLable = transform.Find("NameLabel").GetComponent<UILabel>();
    }
    void OnEnable()
    {
        m_NameLable.text = AdminTools.Instance.m_TipName;
    }
}
