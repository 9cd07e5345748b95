/*
 * Unity component holding only three public fields, with no behaviour.
 */
using UnityEngine;
public class TestTesz:MonoBehaviour
{
    public float f;
    public int a;
    public string b;
}
