// Stand-in for the Spine runtime's SkeletonAnimation: nothing is drawn; it records the animation
// asked for (AnimationName, loop).
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public string AnimationName { get; set; }
    public bool loop;

    // Rebuilds the skeleton and restarts the current animation: nothing to rebuild here.
    public void Reset() { }
}
