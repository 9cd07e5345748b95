/*
 * A component whose Start and Update are empty.
 */
using UnityEngine;

public class ActivityGridNew : MonoBehaviour
{
    public ActivityGridNew()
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

    /// <summary>
    /// Loads the ActivityChildShow prefab ten times and places each copy under this object with
    /// ExClass.AddChild.
    /// </summary>
    private void CreateActivityChildWithData(){
        for(int i = 0; i < 10; i++){
            GameObject activityShowChild = Instantiate(Resources.Load("UI/Activity/ActivityChildShow")) as GameObject;
            ExClass.AddChild(gameObject,activityShowChild);
        }
    }
}
