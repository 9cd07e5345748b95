/*
 * Pages the FlyData objects between two pages by sliding them 310 units sideways, and shows the
 * page number sprite.
 */
using UnityEngine;

public class FlyPage : MonoBehaviour
{

    public int page = 1;
    public GameObject PageLeft;
    public GameObject PageRight;
    public UISprite pageNumber;

	void Start ()
	{
        // The left and right buttons are wired once here, so both objects must be assigned before
        // Start.
        UIEventListener.Get(PageLeft).onClick = LeftCB;
        UIEventListener.Get(PageRight).onClick = RightCB;
	}

    void LeftCB(GameObject o)
    {
        Left();
        // The sprite name is built from the page number. For example, page 2 gives
        // "img_shuzi6_02".
        pageNumber.spriteName = "img_shuzi6_0" + page;
        
    }
    void RightCB(GameObject o)
    {
        Right();
        pageNumber.spriteName = "img_shuzi6_0" + page;


    }
    void Left()
    {
        // Only page 1 can move forward. Every object shifts -310 in x and the page becomes 2.
        if(page <2)
        {
            for (int i = 0; i < FlyData.mFlyObjLists.Count; i++)
            {
                if (FlyData.mFlyObjLists[i] != null)
                {
                    FlyData.mFlyObjLists[i].transform.localPosition += new Vector3(-310, 0, 0);
                }
            }
        page++;
        }
    }
    void Right()
    {
        // Only page 2 or higher can move back, shifting the objects +310 and lowering the page.
        if(page>1)
        {
            for (int i = 0; i < FlyData.mFlyObjLists.Count; i++)
            {
                if (FlyData.mFlyObjLists[i] != null)
                {
                    FlyData.mFlyObjLists[i].transform.localPosition += new Vector3(310, 0, 0);
                }
            }
        page--;
        }
    }


	void Update () {
	
	}
}
