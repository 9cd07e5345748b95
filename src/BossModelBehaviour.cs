/*
 * Lets other boss scripts show or hide the boss model object.
 */
using UnityEngine;

public class BossModelBehaviour : MonoBehaviour
{
    public void SetActive( bool isActive )
    {
        gameObject.SetActive( isActive );
    }
}
