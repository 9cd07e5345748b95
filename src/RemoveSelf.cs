/*
 * When clicked, deactivates the assigned target object, and does nothing if no target is set.
 */
using UnityEngine;

public class RemoveSelf : MonoBehaviour
{
    /// <summary>
    /// This field hides the inherited gameObject, so inside this class the name refers to the
    /// assigned target and not to this object.
    /// </summary>
    public GameObject gameObject;
    public RemoveSelf()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        if (gameObject != null)
        {
            gameObject.SetActive(false);
        }
    }
}
