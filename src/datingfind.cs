/*
 * Keeps ButtonM's dating1 active exactly while this object is enabled, whenever a ButtonM instance
 * exists.
 */
using UnityEngine;

public class datingfind : MonoBehaviour {

    void OnEnable()
    {
        if (ButtonM.Instance!=null)
        {
            ButtonM.Instance.dating1.SetActive(true);
        }
    }
    void OnDisable()
    {
        if (ButtonM.Instance != null)
        {
            ButtonM.Instance.dating1.SetActive(false);
        }
    }
}
