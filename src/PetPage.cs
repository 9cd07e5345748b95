/*
 * Pages a list of pet objects across two screens by shifting each one 320 units on every button
 * press and updating the page-number sprite.
 */
using UnityEngine;

public class PetPage : MonoBehaviour {
    public GameObject PageLeft;
    public GameObject PageRight;

    public int page = 1;
    public UISprite pageNumber;
	// Use this for initialization
	void Start () {

        UIEventListener.Get(PageLeft).onClick = LeftCB;
        UIEventListener.Get(PageRight).onClick = RightCB;
	}

    /// <summary>
    /// The sprite is rewritten even when the page stays the same at its limit.
    /// </summary>
    void LeftCB(GameObject o)
    {
           Left();
           pageNumber.spriteName = "img_shuzi6_0" + page;        
    }

    void RightCB(GameObject o)
    {
            Right();
            pageNumber.spriteName = "img_shuzi6_0"+page;         
    }

    /// <summary>
    /// Moves are relative, so positions stay right only while every shift is matched by a page
    /// change; the page&lt;2 guard keeps that true.
    /// </summary>
    void Left()
    {
        if (page < 2)
        {
            for (int i = 0; i < QPetData.Instance.mPetObjLists.Count; i++)
            {
                if (QPetData.Instance.mPetObjLists[i] != null)
                {
                    QPetData.Instance.mPetObjLists[i].transform.localPosition += new Vector3(-320, 0, 0);
                }

            }
            page++;
        }
    }


    void Right()
    {
        if (page >1)
        {
            for (int i = 0; i < QPetData.Instance.mPetObjLists.Count;i++)
            {
                if (QPetData.Instance.mPetObjLists[i] != null)
                {
                    QPetData.Instance.mPetObjLists[i].transform.localPosition += new Vector3(320, 0, 0);
                }
               
            }
            page--;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
