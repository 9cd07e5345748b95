/*
 * On click, calls Helper.OnStartZhuCe when the item's type is ZhuCe, which is the enum's only
 * value.
 */
using UnityEngine;

public class ZhuCeUIItem : MonoBehaviour
{
	public enum ItemType
	{
		ZhuCe,
	}

	public ItemType type;

	public void Start()
	{
	
	}

	private void OnClick()
	{
	    if (type == ItemType.ZhuCe)
	    {
            Helper.OnStartZhuCe();
	    }
	}
    
	
}
