/*
 * Lays out a horizontal row of copies of the Dot prefab as children of this object, centred on its
 * local origin. Assigning TotalCount destroys every current child of the transform, instantiates
 * that many copies, parents them here and places each with positionOfDot. positionOfDot measures
 * from LeftAnchor, which is half of Size, so the row's width is split evenly around zero. HideAll
 * and ShowAll toggle the UISprite only on dots in the list, not on other children. Start builds
 * three dots.
 */
using UnityEngine;
using System.Collections.Generic;

public class DotControl : MonoBehaviour
{
    //小点
    public GameObject Dot;
    public float Margin;
    private Transform _trans;

    /// <summary>
    /// Holds only the dots made by the last TotalCount assignment; the TotalCount getter, Size and
    /// the layout all read its count.
    /// </summary>
    private List<GameObject> _childrens=new List<GameObject>();
    //总值
    /// <summary>
    /// 显示总数，显示之前调用这个设置显示总数
    /// </summary>
    public int TotalCount{
        get{return _childrens.Count;}
        set{
            //清楚所有孩子
            List<GameObject> deletedChildrens=new List<GameObject>();
            // Children are collected first and destroyed afterwards, so the transform's child set
            // is not changed while it is being enumerated. Every child is removed, not only
            // earlier dots.
            foreach (Transform child in transform)
            {
                deletedChildrens.Add(child.gameObject);
            }
            deletedChildrens.ForEach(child=>DestroyImmediate(child));
            _childrens = new List<GameObject>();

            //检查该图片是否包含坐标效果
            if (Dot.GetComponent<UISprite>() == null)
            {
                // This only logs; the setter carries on and builds the dots anyway.
                Debug.Log("Dot must have UISpriteComonet");
            }

            _trans = transform;
            //初始化孩子
            for (int i = 0; i < value; i++)
            {
                GameObject child = null;
                child = GameObject.Instantiate(Dot) as GameObject;
                _childrens.Add(child);
            }

            //初始化位置
            for (int i = 0; i < _childrens.Count; i++)
            {
                GameObject obj = _childrens[i];
                obj.transform.parent = _trans;
                obj.transform.localScale = new Vector3(1,1,1);
                obj.transform.localPosition = positionOfDot(i);
                obj.transform.localRotation = Quaternion.identity;
            }
        }
    }
    public Vector2 Size{
        get {
            // Width is one dot per entry plus a margin before, between and after them. Example:
            // dot width 20, count 3, margin 5 gives 60 + 20 = 80.
            return new Vector2(ExClass.Size(Dot).x * TotalCount + (TotalCount+1) * Margin, ExClass.Size(Dot).y);
        }
    }

    public Vector3 LeftAnchor { 
        get { return new Vector3(-Size.x/2,0,0); }
    }

    private Vector3 positionOfDot(int index)
    {
        // Dot i's centre sits (i+1) margins plus (i+0.5) dot widths right of the left edge. With
        // width 20, count 3, margin 5 and LeftAnchor -40, the dots land at -25, 0 and 25.
        return new Vector3((index+1)*Margin + (index+0.5f)*ExClass.Size(Dot).x, 0, 0) + LeftAnchor;
    }

    [ContextMenu("Start")]
    void Start()
    {
        TotalCount=3;
    }


    /// <summary>
    /// 隐藏
    /// </summary>
    public void HideAll()
    {
        for (int i = 0; i < _childrens.Count; i++)
        {
            _childrens[i].GetComponent<UISprite>().enabled = false;
        }
    }
    public void ShowAll()
    {
        for (int i = 0; i < _childrens.Count; i++)
        {
            _childrens[i].GetComponent<UISprite>().enabled = true;
        }
    }
}
