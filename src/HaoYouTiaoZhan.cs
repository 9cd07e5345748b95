/*
 * Clicking starts a challenge against the user of the enclosing HaoYouItem, which is found once in
 * Start; without one, the click is ignored.
 */
using UnityEngine;

public class HaoYouTiaoZhan : MonoBehaviour
{
    private HaoYouItem item;
    void Start()
    {
        item = transform.GetComponentInParent<HaoYouItem>();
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
