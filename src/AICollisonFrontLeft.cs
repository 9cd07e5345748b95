/*
 * Reports whether obstacle-type items overlap this trigger. It counts entries and exits so that
 * m_bAcross stays false while any obstacle is inside. AIAnimatorController reads the flag to pick
 * a lane.
 */
using UnityEngine;

public class AICollisonFrontLeft : MonoBehaviour {

    private int m_nObstacleCount = 0;

    /// <summary>
    /// Starts true, because no obstacle is inside yet.
    /// </summary>
    public bool m_bAcross = true; // 如果能碰撞证明不能穿过（结果）


  

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Item")
        {
            Item item = other.GetComponent<Item>();
            if (item == null)
            {
                item = other.GetComponentInParent<Item>();
            }
            if (item == null)
            {
                return;
            }
            if (item.typeItem == Item.TypeItem.Obstacle || item.typeItem == Item.TypeItem.Broad1)
            {
                m_nObstacleCount++;
                m_bAcross = false;
            }
        
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Item")
        {
            Item item = other.GetComponent<Item>();
            if (item == null)
            {
                item = other.GetComponentInParent<Item>();
            }
            if (item == null)
            {
                return;
            }
            if (item.typeItem == Item.TypeItem.Obstacle || item.typeItem == Item.TypeItem.Broad1)
            {
                // The guard keeps the count from going below zero on an unmatched exit.
                if (m_nObstacleCount > 0)
                {
                    m_nObstacleCount--;
                }
                // Recomputed from the count, so with two overlapping obstacles the flag turns true
                // only after both have left.
                m_bAcross = m_nObstacleCount == 0;
            }
        }
    }

   
}
