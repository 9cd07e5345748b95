/*
 * Builds the same centred row as DotControl, but the row shows a value out of a total. The first
 * CurrentValue dots take RemainDot's sprite name and the rest take Dot's. Start caches both sprite
 * names, so it must run before TotalValue is assigned; Test calls Start first for that reason.
 * Setting TotalValue rebuilds the row and then sets CurrentValue to the total, so a new row starts
 * full.
 */
using UnityEngine;
using System.Collections.Generic;

public class DotValueControl : MonoBehaviour
{
    //剩余
    public GameObject RemainDot;
    //已消耗
    public GameObject Dot;
    public float Margin;
    private string _dotImageName;
    private string _remainDotImageName;
    //当前值
    private int _currentValue;

    private Transform _trans;

    /// <summary>
    /// Stays null until the TotalValue setter first runs, so TotalValue must be assigned before
    /// anything reads TotalValue or Size or sets CurrentValue.
    /// </summary>
    private List<GameObject> _childrens;
    //总值
    public int TotalValue{
        get{return _childrens.Count;}
        set{
            //清楚所有孩子
            List<GameObject> deletedChildrens=new List<GameObject>();
            foreach (Transform child in transform)
            {
                deletedChildrens.Add(child.gameObject);
            }
            deletedChildrens.ForEach(child=>DestroyImmediate(child));
            _childrens = new List<GameObject>();

            //检查该图片是否包含坐标效果
            if (Dot.GetComponent<UISprite>() == null)
            {
                Debug.Log("Dot must have UISpriteComonet");
            }
            // Sets depth on the prefab itself before cloning, so every copy made below gets depth
            // 10.
            Dot.GetComponent<UISprite>().depth = 10;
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
            // Runs after placement, so a rebuilt row always starts with every dot in the remaining
            // state.
            CurrentValue=TotalValue;
        } 
    }

    public int CurrentValue{
        get{return _currentValue;}
        set{
            // Values outside 0..TotalValue are ignored, leaving both the sprites and _currentValue
            // unchanged. Example: with a total of 5, a value of 2 gives dots 0 and 1 the remaining
            // sprite and dots 2 to 4 the used one.
            if (0<=value && value <= TotalValue)
            {
                for (int i = 0; i < TotalValue; i++)
                {
                    if (i < value)
                    {
                        _childrens[i].GetComponent<UISprite>().spriteName = _remainDotImageName;
                    }
                    else
                    {
                        _childrens[i].GetComponent<UISprite>().spriteName = _dotImageName;
                    }
                }
                _currentValue=value;
            }
        }
    }

    public Vector2 Size{
        get {
            return new Vector2(ExClass.Size(Dot).x * TotalValue + (TotalValue+1) * Margin, ExClass.Size(Dot).y);
        }
    }

    public Vector3 LeftAnchor { 
        get { return new Vector3(-Size.x/2,0,0); }
    }

    private Vector3 positionOfDot(int index)
    {
        return new Vector3((index+1)*Margin + (index+0.5f)*ExClass.Size(Dot).x, 0, 0) + LeftAnchor;
    }

    [ContextMenu("Test")]
    void Test()
    {
        Start();
        TotalValue=5;
    }
    void Start()
    {
        // Caches the sprite names that CurrentValue writes; an assignment to CurrentValue before
        // this runs writes null names.
        _dotImageName = Dot.GetComponent<UISprite>().spriteName;
        _remainDotImageName = RemainDot.GetComponent<UISprite>().spriteName;
    }
}
