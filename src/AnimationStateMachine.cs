/*
 * Declares an empty MonoBehaviour component that has no fields, callbacks or behaviour.
 */
using UnityEngine;

public class AnimationStateMachine : MonoBehaviour
{
}
