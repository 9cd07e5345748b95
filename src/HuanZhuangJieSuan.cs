/*
 * Exposes a Close handler with an empty body, so calling it has no effect.
 */
using UnityEngine;

public class HuanZhuangJieSuan : MonoBehaviour {
    public void Close()
    {
    }
}
