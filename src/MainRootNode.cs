/*
 * Holds the mShowItem reference and publishes the component as a static Instance set in Awake.
 */
using UnityEngine;

public class MainRootNode : MonoBehaviour
{
    public GameObject mShowItem;
    private static MainRootNode sInstance;
    void Awake()
    {
        sInstance = this;
    }

    public static MainRootNode Instance
    {
        get
        {
            return sInstance;
        }
    }
}
