/*
 * Applies a boss item pickup: a normal item kills the player only in the middle lane, and a star
 * stone hurts the boss only during combat.
 */
using UnityEngine;

public class BossItem : MonoBehaviour
{
    public BossItemType type;

    public void ItemGet()
    {
        if (type == BossItemType.NormalItem)
        {
            if (MainPlayerController.Instance.RoadPos == RoadPosition.Middle)
            {
                MainPlayerController.Instance.StartDie();
            }
        }
        else if (type == BossItemType.StarStone)
        {
            if (BossLoader.Instance.bossCombat.IsOnBossCombating)
            {
                //Count Down.
                BossLoader.Instance.bossCombat.Hurt();
            }
        }
    }

    void Update()
    {
    }
}
