/*
 * Loads boss item and effect prefabs from Resources without instantiating them; an item name of
 * "null" returns null.
 */
using UnityEngine;

public class BossHelper
{
    public static GameObject CreateBossItem(string name)
    {
        if (name.Equals("null"))
        {
            return null;
        }
        return Resources.Load<GameObject>("Boss/Items/" + name);
    }

    public static GameObject CreateEffectForBoss(string name)
    {
        return Resources.Load<GameObject>("Prefabs/Effect/Boss/" + name);
    }
}
