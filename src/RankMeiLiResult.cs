/*
 * An empty MonoBehaviour: a component that adds no fields or behaviour.
 */
using UnityEngine;

public class RankMeiLiResult : MonoBehaviour
{
}
