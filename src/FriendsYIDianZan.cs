/*
 * Hides the object named Tips on click; it is looked up once at Start.
 */
using UnityEngine;

public class FriendsYIDianZan : MonoBehaviour {
    GameObject obj;
    void Start()
    {
        obj = GameObject.Find("Tips");
    }
    public void OnClick()
    {
        if (obj)
            obj.SetActive(false);

    }
}
