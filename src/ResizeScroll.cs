/*
 * Toggles a scroll entry between collapsed and expanded, showing or hiding Objs and asking the
 * grid to move the later entries down or up.
 */
using UnityEngine;

public class ResizeScroll : MonoBehaviour {

    public GameObject[] Objs;
    public GameObject m_grid;
    public int m_iDefaultHeight=147;
    public void Resize()
    {
        // The test is an exact match: 147 expands to 294, while any other height is treated as
        // expanded and shrinks by 147.
        if (m_iDefaultHeight == gameObject.GetComponent<UISprite>().height)
        {
            gameObject.GetComponent<UISprite>().height += m_iDefaultHeight;
            for (int i = 0; i < Objs.Length; i++)
            {
                Objs[i].SetActive(true);
            }
            m_grid.GetComponent<UIGrid>().LowerOthers(transform.position.y, 0.3f);
        }
        else
        {
            gameObject.GetComponent<UISprite>().height -= m_iDefaultHeight;
            for (int i = 0; i < Objs.Length; i++)
            {
                Objs[i].SetActive(false);
            }
             m_grid.GetComponent<UIGrid>().HigherOthers(transform.position.y, 0.3f);
        }
    }


}
