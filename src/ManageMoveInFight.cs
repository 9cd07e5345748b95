/*
 * Component whose OnClick handler, invoked on click, has an empty body.
 */
using UnityEngine;

public class ManageMoveInFight : MonoBehaviour
{
    public ManageMoveInFight()
    { }
    void OnClick()
    {
    }
}
