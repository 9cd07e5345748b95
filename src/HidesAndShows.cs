/*
 * Show deactivates every HideObj entry, then activates every Showobj entry.
 */
using UnityEngine;
/// <summary>
/// 挂在调用切场景的按钮身上，点击时调用，hide是要隐藏的对象，show是要显示的对象，也是整个场景都管理的对象
/// </summary>
public class HidesAndShows : MonoBehaviour
{

    /// <summary>
    /// 按钮按下触发隐藏的对象
    /// </summary>
    public GameObject[] HideObj;

    /// <summary>
    /// 按钮按下触发显示的对象
    /// </summary>
    public GameObject[] Showobj;

    public void Show()
    {
        for (int i = 0; i < HideObj.Length; i++)
        {
            HideObj[i].SetActive(false);
        }
        // Showing runs second, so an object listed in both arrays ends up active; a null entry
        // throws.
        for (int i = 0; i < Showobj.Length; i++)
        {
            Showobj[i].SetActive(true);
        }
    }
}
