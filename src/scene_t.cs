/*
 * Plain pair of a scene id, defaulting to -1, and a GameObject.
 */
using UnityEngine;

public class scene_t
{
    public int scene_id = -1;
    public GameObject obj = null;
}
