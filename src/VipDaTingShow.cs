/*
 * Holds Start and OnClick handlers whose bodies do nothing.
 */
using UnityEngine;

public class VipDaTingShow : MonoBehaviour 
{
    void Start()
    {
    }

    void OnClick()
    {
       
    }
}
