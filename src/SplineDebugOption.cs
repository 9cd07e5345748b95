/*
 * Serializable debug-drawing settings for a spline: an on/off toggle, gizmo scale and main color.
 */
using UnityEngine;

[System.Serializable]
public class SplineDebugOption
{ 
    public bool mDrawDebug = true;
    public float mGizmoScale = 1;

    public Color mMainColor = Color.yellow;
}
