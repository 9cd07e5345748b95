/*
 * NGUI click handler: each click deactivates m_HideObj, and it does nothing while that field is
 * unassigned.
 */
using UnityEngine;

public class HideSelf : MonoBehaviour 
{

    /// <summary>
    /// 点击后需要隐藏的对象
    /// </summary>
    public GameObject m_HideObj;

	public HideSelf()
	{

	}

    /// <summary>
    /// 按钮按下去过后，隐藏设置好的对象
    /// </summary>
    void OnClick()
    {
        if (m_HideObj != null)
        {
            m_HideObj.SetActive(false);
        }
    }
}
