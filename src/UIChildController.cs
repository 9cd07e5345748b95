/*
 * Tracks a list of panels indexed by registration order, along with which of them are active, so a
 * caller can switch to one exclusively, show one alongside the others, or hide one by its index.
 * AddScene has to run first, since every other method indexes mSceneList by the given type.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIChildController
{
    private List<Transform> mSceneList = new List<Transform>();            //场景列表
    /// <summary>
    /// 当前场景列表
    /// </summary>
    private List<int> mCurrentSceneList = new List<int>();          

    /// <summary>
    /// 添加场景.
    /// </summary>
    /// <param name='p'>
    /// P.
    /// </param>
    public void AddScene(params Transform[] p)
    {
        // Each added panel starts hidden, and its index is its position across all AddScene calls.
        foreach (var item in p)
        {
            item.gameObject.SetActive(false);
            mSceneList.Add(item);
        }
    }


    public void AddScene(params GameObject[] p)
    {
        foreach (var item in p)
        {
            item.SetActive(false);
            mSceneList.Add(item.transform);
        }
    }

    /// <summary>
    /// 切换场景,关闭其他场景
    /// </summary>
    /// <param name='type'>
    /// Type.
    /// </param>
    public void ChangeUI(int type)
    {
        int _count = mCurrentSceneList.Count;
        for(int i = 0; i < _count; i ++)
        {
            // Returns early only when this type is already the sole active panel.
            if(mCurrentSceneList[i] == type && _count == 1)
            {
                return;
            }
        }

        for (int i = 0; i < _count; i++)
        {
            // Example: with active [2, 4], ChangeUI(4) hides 2, leaves 4 on, and ends with [4].
            if (mCurrentSceneList[i] != type) mSceneList[mCurrentSceneList[i]].gameObject.SetActive(false);            
        }

        mCurrentSceneList.Clear();
        mSceneList[type].gameObject.SetActive(true);
        mCurrentSceneList.Add(type);
    }

    /// <summary>
    /// 显示场景UI.
    /// </summary>
    /// <param name='type'>
    /// Type.
    /// </param>
    public void ShowUI(int type)
    {
        int _count = mCurrentSceneList.Count;
        for (int i = 0; i < _count; i++)
        {
            // An already active type changes nothing, so the active list holds no duplicates.
            if (mCurrentSceneList[i] == type)
            {
                return;
            }
        }

        mSceneList[type].gameObject.SetActive(true);
        mCurrentSceneList.Add(type);
    }

    /// <summary>
    /// 隐藏场景.
    /// </summary>
    /// <param name='type'>
    /// Type.
    /// </param>
    public void HideUI(int type)
    {
        for(int i = 0; i < mCurrentSceneList.Count; i ++)
        {
            if(mCurrentSceneList[i] == type)
            {
                // Deactivates the panel and drops its index from the active list.
                mSceneList[type].gameObject.SetActive(false);
                mCurrentSceneList.Remove(mCurrentSceneList[i]);
            }
        }
    }

    public static void ButtonChangeSprite(GameObject o, string str)
    {
        // All four button states get the same sprite, so pressing or hovering no longer changes
        // the look.
        o.GetComponent<UISprite>().spriteName = str;
        o.GetComponent<UIButton>().normalSprite = str;
        o.GetComponent<UIButton>().pressedSprite = str;
        o.GetComponent<UIButton>().hoverSprite = str;
        o.GetComponent<UIButton>().disabledSprite = str;
    }
}
