/*
 * Each frame, while _parent is set, pins this object one unit above its parent's origin and turns
 * it 180 degrees about Y.
 */
using UnityEngine;

public class PetClockScript : MonoBehaviour
{
    [HideInInspector]
    public GameObject _parent;

    void Start()
    {
        
    }
    void Update()
    {
        if (_parent)
        {
            this.transform.localPosition = new Vector3(0, 1, 0);
            this.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }        
    }
}
