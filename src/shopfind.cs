/*
 * Keeps ButtonM's shop1 active exactly while this object is enabled, whenever a ButtonM instance
 * exists.
 */
using UnityEngine;

public class shopfind : MonoBehaviour {

    void OnEnable()
    {
        if (ButtonM.Instance != null)
        {
            ButtonM.Instance.shop1.SetActive(true);
        }
    }
    void OnDisable()
    {
        if (ButtonM.Instance != null)
        {
            ButtonM.Instance.shop1.SetActive(false);
        }
    }
}
