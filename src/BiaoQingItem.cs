/*
 * Clicking an item shows the emote named by its own sprite.
 */
using UnityEngine;

public class BiaoQingItem : MonoBehaviour
{
    public void Click()
    {
        BiaoQingManage.Instance.ShowBiaoQing(this.GetComponent<UISprite>().spriteName);
    }
}
