/*
 * Builds a row of page-indicator dots under this object and marks the current page. Setting
 * TotalPageCount destroys every child, creates that many copies of Dot, centres them around the
 * local origin and selects page 0. CurrentPageNumber then swaps sprite names between the normal
 * and the current look. Start has to run before pages are selected, because the swap uses the
 * sprite names it reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PageControl : MonoBehaviour
{
	public GameObject Dot;
	public GameObject CurrentDot;
    public float Margin;
    /// <summary>
    /// Sprite names read in Start. Dots are never replaced; their UISprite is only switched between
    /// these two names.
    /// </summary>
    private string _dotImageName, _currentDotImageName;
    
	private int _currentPageNumber;
	public int TotalPageCount
	{
        get
        {
            return _childrens.Count;
        }
        set
        {
            List<GameObject> list = new List<GameObject>();
            foreach (var child in transform)
            {
                list.Add((child as Transform).gameObject);
            }
            // Children are gathered first and destroyed afterwards, so the transform is not
            // changed while it is being enumerated.
            list.ForEach(child => DestroyImmediate(child));
            _childrens = new List<GameObject>();
            if (Dot.GetComponent<UISprite>() == null)
                Debug.Log("Dot must have UISpriteComonet");
            _trans = transform;
            for (int i = 0; i < value; i++)
            {
                GameObject dot = null;

                dot = Instantiate(Dot) as GameObject;
                _childrens.Add(dot);
            }
            // create childens
            for (int i = 0; i < _childrens.Count; i++)
            {
                GameObject child = _childrens[i];
                child.transform.parent = _trans;
                child.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                child.transform.localPosition = positionOfDot(i);
                child.transform.localRotation = Quaternion.identity;
            }
            CurrentPageNumber = 0;
        }
	}
	public int CurrentPageNumber
	{
		get{
			return _currentPageNumber;
		}
		set
		{
            // Out-of-range values are ignored and the current page stays as it was.
            if(0 <= value && value < TotalPageCount)
            {
                int OldNum = _currentPageNumber;
                // After a rebuild with fewer dots, the old index can be past the end, so only a
                // dot that exists is reset.
                if (OldNum < _childrens.Count)
                    _childrens[OldNum].GetComponent<UISprite>().spriteName = _dotImageName;
                _childrens[value].GetComponent<UISprite>().spriteName = _currentDotImageName;
                _currentPageNumber = value;
            }
        }
    }
    public Vector2 Size
    {
        get
        {
            // Every dot plus a margin before, between and after them. For example, 3 dots of width
            // 20 with Margin 10 give 60 + 40 = 100.
            return new Vector2(Dot.Size().x * TotalPageCount +(TotalPageCount + 1) * Margin, Dot.Size().y);
        }
    }
    /// <summary>
    /// 获得整个PageControl的左边界的坐标
    /// </summary>
    public Vector3 LeftAnchor
    {
        get
        {
            return new Vector3(- Size.x / 2.0f, 0.0f, 0.0f);
        }
    }

    private Transform _trans;
    private List<GameObject> _childrens;


    Vector3 positionOfDot(int index)
    {
        // With the numbers above, LeftAnchor x is -50, so the dots sit at -30, 0 and 30, centred
        // on the origin.
        return new Vector3((index + 1) * Margin + (index + 0.5f) * Dot.Size().x, 0.0f, 0.0f) + LeftAnchor;
    }

    [ContextMenu("Test")]
    void Test()
    {
        TotalPageCount = 2;
    }
    // Use this for initialization
    void Start()
    {
        _dotImageName = Dot.GetComponent<UISprite>().spriteName;
        _currentDotImageName = CurrentDot.GetComponent<UISprite>().spriteName;
    }
    IEnumerator UpdateCor()
    {
        while (true)
        {
            // Moves forward one page each second and wraps from the last page to 0.
            CurrentPageNumber = (CurrentPageNumber + 1) % TotalPageCount;
            yield return new WaitForSeconds(1.0f);
        }
    }
}
