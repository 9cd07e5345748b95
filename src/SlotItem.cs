/*
 * Holds one slot prize's count, icon and name, and writes the count and icon straight into child
 * widgets named ShowNum and ItemIcon. Widget lookups are cached lazily, so the setters work even
 * when called before this object's Start.
 */
using UnityEngine;

public class SlotItem : MonoBehaviour
{
    private int _num;
    private string _atalsName = null;
    private string _iconName = null;
    private string _name = null;

    private UILabel _showNum = null;
    private UISprite _showIcon = null;
    private UISprite _showBG = null;

    /// <summary>
    /// ShowNum is looked up on first use. If the child is missing, FindChild returns null and
    /// .gameObject throws.
    /// </summary>
    public void setNum(int num)
    {
        _num = num;
        if( _showNum == null )
        {
            _showNum = this.transform.FindChild("ShowNum").gameObject.GetComponent<UILabel>();
        }
        _showNum.text = _num.ToString();
    }

    public int getNum()
    {
        return _num;
    }

    public void setAtalsName(string name)
    {
        _atalsName = name;
        if (_showIcon == null)
        {
            _showIcon = this.transform.FindChild("ItemIcon").gameObject.GetComponent<UISprite>();
        }
        // Helper.SetAtals receives the stored atlas name and the icon sprite. SlotPrize sets the
        // atlas before the sprite name.
        Helper.SetAtals(_atalsName, _showIcon);
    }

    public void setIconSprite(string name)
    {
        _iconName = name;
        if (_showIcon == null)
        {
            _showIcon = this.transform.FindChild("ItemIcon").gameObject.GetComponent<UISprite>();
        }
        _showIcon.spriteName = _iconName;
    }

    public void setName(string name)
    {
        // The name is only stored, and no widget shows it.
        _name = name;
    }

    public string getName()
    {
        return _name;
    }

    void Start()
    {
        _showBG = this.gameObject.GetComponent<UISprite>();
        // The background sprite name is cleared when Start runs.
        _showBG.spriteName = string.Empty;
      
        if (_showIcon == null)
        {
            _showIcon = this.transform.FindChild("ItemIcon").gameObject.GetComponent<UISprite>();
        }
        if (_showNum == null)
        {
            _showNum = this.transform.FindChild("ShowNum").gameObject.GetComponent<UILabel>();
        }
    }

    void Update()
    {
    }
}
