/*
 * Sets the camera aspect from the screen size on Start, in the editor as well because of
 * ExecuteInEditMode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUICamera : MonoBehaviour {

    void Awake()
    {

    }

    void Start()
    {
        float ASP = (float)Screen.width / (float)Screen.height;
        float Pd = 1.0f;

        if (ASP < 0.6)
        {
            // Narrow screens get a remapped aspect; for example, a ratio of 0.5 becomes 0.5 * (2 -
            // 0.5 * 1.25) = 0.6875.
            GetComponent<Camera>().aspect = ASP * (2.0f - ASP * (0.75f + ASP));
        }
        else
        {
            GetComponent<Camera>().aspect = ASP;
        }
    }

}
