/*
 * Declares an empty Unity component that adds no fields or behaviour.
 */
using UnityEngine;
using MyNet;

public class ShopCreateMoney : MonoBehaviour {
}
