/*
 * Pages through three screens of clothing slots for the head, top and bottom tab arrays held by
 * ChangeBuyManage. Button clicks change page within 1 to 3, and Page() places every slot at an
 * absolute x for that page. The page number is shown by swapping the sprite name. OnGUI records
 * the first head slot's x at mouse down and at mouse up and logs when it moved right.
 */
using UnityEngine;
public class Pageing : MonoBehaviour {


    public GameObject PageLeft;
    public GameObject PageRight;

    /// <summary>
    /// Kept in the range 1 to 3 by the two click callbacks; Page() has cases only for these values.
    /// </summary>
    public int page = 1;


    //未回弹的状态
    public bool IsRightTouch = false;
    public bool IsLeftTouch = false;


    //检查是否划动
	public Vector3 first;
	public Vector3 second;
    public bool mousePress = false;

    public UISprite pageNumber;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(PageLeft).onClick = LeftCB;
        UIEventListener.Get(PageRight).onClick = RightCB;
	}

    /// <summary>
    /// The left button advances the page, up to 3. The sprite suffix is the page number, so page 2
    /// gives "img_shuzi6_02".
    /// </summary>
    void LeftCB(GameObject o)
    {
        if (page < 3)
        {
            page++;    
            Page();
            pageNumber.spriteName = "img_shuzi6_0"+page;
        }
    }

    /// <summary>
    /// The right button goes back, down to page 1.
    /// </summary>
    void RightCB(GameObject o)
    {
        if (page > 1)
        {
            page--; 
            Page();
            pageNumber.spriteName = "img_shuzi6_0" + page;
        }
    }

    /// <summary>
    /// Places slot i at x = 250*i - 500*(page-1) in all three arrays. On page 3, slot 4 lands at
    /// -1000 + 1000 = 0. Positions are absolute, so calling this again for the same page gives the
    /// same layout. Null slots and slots without ClothSelected are skipped.
    /// </summary>
    void Page()
    {

        switch (page)
        {
            case 1:
                
                for (int i = 0; i < ChangeBuyManage.Instance.TouBuTab.Length; i++)
                {
                    if (ChangeBuyManage.Instance.TouBuTab[i] != null && ChangeBuyManage.Instance.TouBuTab[i].GetComponent<ClothSelected>() != null)
                        ChangeBuyManage.Instance.TouBuTab[i].GetComponent<ClothSelected>().transform.localPosition = new Vector3(0+250*i, 0, 0);
                }

                for (int i = 0; i < ChangeBuyManage.Instance.ShangYiTab.Length; i++)
                {
                    if (ChangeBuyManage.Instance.ShangYiTab[i] != null && ChangeBuyManage.Instance.ShangYiTab[i].GetComponent<ClothSelected>() != null)
                        ChangeBuyManage.Instance.ShangYiTab[i].GetComponent<ClothSelected>().transform.localPosition = new Vector3(0 + 250 * i, 0, 0);
                }

                for (int i = 0; i < ChangeBuyManage.Instance.XiaYiTab.Length; i++)
                {
                    if (ChangeBuyManage.Instance.XiaYiTab[i] != null && ChangeBuyManage.Instance.XiaYiTab[i].GetComponent<ClothSelected>() != null)
                        ChangeBuyManage.Instance.XiaYiTab[i].GetComponent<ClothSelected>().transform.localPosition = new Vector3(0 + 250 * i, 0, 0);
                }

                break;
            case 2:
               
             
                for (int i = 0; i < ChangeBuyManage.Instance.TouBuTab.Length; i++)
                {
                    if (ChangeBuyManage.Instance.TouBuTab[i] != null && ChangeBuyManage.Instance.TouBuTab[i].GetComponent<ClothSelected>() != null)
                        ChangeBuyManage.Instance.TouBuTab[i].GetComponent<ClothSelected>().transform.localPosition = new Vector3(-500 + 250 * i, 0, 0);
                }

                for (int i = 0; i < ChangeBuyManage.Instance.ShangYiTab.Length; i++)
                {
                    if (ChangeBuyManage.Instance.ShangYiTab[i] != null && ChangeBuyManage.Instance.ShangYiTab[i].GetComponent<ClothSelected>() != null)
                        ChangeBuyManage.Instance.ShangYiTab[i].GetComponent<ClothSelected>().transform.localPosition = new Vector3(-500 + 250 * i, 0, 0);
                }

                for (int i = 0; i < ChangeBuyManage.Instance.XiaYiTab.Length; i++)
                {
                    if (ChangeBuyManage.Instance.XiaYiTab[i] != null && ChangeBuyManage.Instance.XiaYiTab[i].GetComponent<ClothSelected>() != null)
                        ChangeBuyManage.Instance.XiaYiTab[i].GetComponent<ClothSelected>().transform.localPosition = new Vector3( -500 + 250 * i, 0, 0);
                }

                break;
            case 3:
                

                for (int i = 0; i < ChangeBuyManage.Instance.TouBuTab.Length; i++)
                {
                    if (ChangeBuyManage.Instance.TouBuTab[i] != null && ChangeBuyManage.Instance.TouBuTab[i].GetComponent<ClothSelected>() != null)
                        ChangeBuyManage.Instance.TouBuTab[i].GetComponent<ClothSelected>().transform.localPosition = new Vector3(-1000 + 250 * i, 0, 0);
                }

                for (int i = 0; i < ChangeBuyManage.Instance.ShangYiTab.Length; i++)
                {
                    if (ChangeBuyManage.Instance.ShangYiTab[i] != null && ChangeBuyManage.Instance.ShangYiTab[i].GetComponent<ClothSelected>() != null)
                        ChangeBuyManage.Instance.ShangYiTab[i].GetComponent<ClothSelected>().transform.localPosition = new Vector3(-1000 + 250 * i, 0, 0);
                }

                for (int i = 0; i < ChangeBuyManage.Instance.XiaYiTab.Length; i++)
                {
                    if (ChangeBuyManage.Instance.XiaYiTab[i] != null && ChangeBuyManage.Instance.XiaYiTab[i].GetComponent<ClothSelected>() != null)
                        ChangeBuyManage.Instance.XiaYiTab[i].GetComponent<ClothSelected>().transform.localPosition = new Vector3( -1000 + 250 * i, 0, 0);
                }

                break;
        }
        
    }
    /// <summary>
    /// Unlike Page(), this reads TouBuTab[0] without checks, so that slot must exist and carry
    /// ClothSelected whenever mouse events occur.
    /// </summary>
    void OnGUI()
    {
        if (Event.current.type == EventType.MouseDown)
        {
            mousePress = true;
			first = ChangeBuyManage.Instance.TouBuTab[0].GetComponent<ClothSelected>().transform.localPosition;//鼠标按下前的位置
		}
        if (Event.current.type == EventType.MouseUp)
        {
			mousePress = false;
			second = ChangeBuyManage.Instance.TouBuTab[0].GetComponent<ClothSelected>().transform.localPosition;//鼠标释放后的位置
			if (second.x > first.x )
            {
                Debug.Log("right");
            }
            // The release position becomes the next baseline, so each drag is measured from where
            // the last one ended.
            first = second;
        }
    }
	// Update is called once per frame
	void Update () {


	}

    void HasRightTouch()
    {
        if (IsRightTouch)
            IsRightTouch = false;
    }

    void HasLeftTouch()
    {
        if (IsLeftTouch)
            IsLeftTouch = false;
    }
}
