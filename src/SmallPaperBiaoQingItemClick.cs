/*
 * Clicking an emoticon cell inserts that cell's sprite name into the note's input.
 */
using UnityEngine;

public class SmallPaperBiaoQingItemClick : MonoBehaviour
{

    void OnClick()
    {
        SmallPaperControl.m_Instance.ShowBiaoQing(this.GetComponent<UISprite>().spriteName);
    }
}
