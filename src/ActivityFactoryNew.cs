/*
 * An empty MonoBehaviour: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class ActivityFactoryNew : MonoBehaviour
{
    public ActivityFactoryNew()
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
}
