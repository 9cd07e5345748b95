// Stand-in for the Standard Assets image effect ColorCorrectionCurves: nothing is drawn; it keeps
// the saturation the game sets and reads back.
using UnityEngine;

public class ColorCorrectionCurves : MonoBehaviour
{
    public float saturation = 1f;
}
