/*
 * Publishes the most recently awakened instance in the static Instance field so other code can
 * reach this component.
 */
using UnityEngine;

public class CoroutineProvider : MonoBehaviour {

    public static CoroutineProvider Instance;

    public void Awake()
    {
        Instance = this;
    }
}
