/*
 * Clicking challenges the player shown in the enclosing CaiFuItem row, using that row's user_id,
 * which is looked up once in Start.
 */
using UnityEngine;

public class CaiFuTiaoZhan : MonoBehaviour 
{
    private CaiFuItem item;
    void Start()
    {
        item = transform.GetComponentInParent<CaiFuItem>();
    }

    void OnClick()
    {
        if (item != null)
        {
            int user_id = item.user_id;
            Helper.StartAIChallange(user_id);
        }
    }
}
