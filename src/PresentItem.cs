/*
 * Shows one gift entry and tracks selection. SetItem fills the visuals from a OnePresent and keeps
 * it. OnClick makes this the single selected item in PresentData, and OnPress shows the
 * description while the item is pressed.
 */
using UnityEngine;

public class PresentItem : MonoBehaviour {

    public UILabel Name;
    public UISprite Texture;
    public UISprite Currency;
    public UILabel Price;
    public GameObject Select;
    public GameObject Description;
    public UILabel DescriptionText;

    public OnePresent Onepresent = new OnePresent();
    void Start()
    {
        
    }

    public void SetItem(OnePresent item)
    {
        // The atlas is assigned before the sprite name, so the name is looked up in that atlas.
        Helper.SetAtals(item.Atlas, Texture);
        Texture.spriteName = item.Icon;
        Name.text = item.Name;
        Price.text = string.Empty + item.Price;
        DescriptionText.text = item.Description;
        SetCurrency(item.Currency);
        Onepresent = item;

        Select.SetActive(false);
        Description.SetActive(false);
    }

    void SetCurrency(int cur)
    {
        // Currency codes 1 and 6 get their own sprite and size; any other code leaves the currency
        // sprite unchanged.
        if (cur == 1)
        {
            Currency.spriteName = "Gongy_img_10";
            Currency.SetDimensions(34, 32);
        }
            
        if (cur == 6)
        {
            Currency.spriteName = "Gongy_img_03";
            Currency.SetDimensions(26, 30);
        }
           
    }
    void OnClick()
    {
        // The previously selected item's highlight is turned off first, so only one highlight
        // shows at a time.
        if (PresentData.Instance.curItem)
            PresentData.Instance.curItem.Select.SetActive(false);
        PresentData.Instance.curItem = this;
        PresentData.Instance.ItemName = Onepresent.Name;
        Select.SetActive(true);

    }
    void OnPress(bool press)
    {
        if (press)
            Description.SetActive(true);
        else
            Description.SetActive(false);
    }
}
