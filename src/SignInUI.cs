/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class SignInUI : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }
}
