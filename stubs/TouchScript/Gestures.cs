// Stand-in for TouchScript's namespace TouchScript.Gestures. The game only names the namespace in a
// `using` (QTEItemRolling) and uses no gesture, so this base type exists only to make the namespace
// resolve; there is nothing for the host to fire.
using UnityEngine;

namespace TouchScript.Gestures
{
    public abstract class Gesture : MonoBehaviour
    {
    }
}
