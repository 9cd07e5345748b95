/*
 * Empty component that adds no data or behavior to its object.
 */
using UnityEngine;

public class RoleUI : MonoBehaviour
{

}
