/*
 * When picked up, opens the fight item box through the UI manager and then hides this object.
 */
using UnityEngine;

public class FightItem : MonoBehaviour
{
    public void ItemGet()
    {
        UIMgr.Instance.FightItemGetBox();
        gameObject.SetActive(false);
    }
}
