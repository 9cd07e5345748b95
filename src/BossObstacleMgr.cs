/*
 * Holds a boss obstacle prefab list plus direction, gap and phase values hidden from the
 * Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossObstacleMgr : MonoBehaviour
{
    [HideInInspector]
    public Vector3 leftDir;

    [HideInInspector]
    public float gap;

    [HideInInspector]
    public string phase;

    public List<ObstaclePrefab> obstaclePrefabList;
}
