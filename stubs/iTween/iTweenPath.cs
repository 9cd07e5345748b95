// Stand-in for iTweenPath (iTween's path add-on): a component holding the path's points as set in
// the inspector (a view), read by the game through `nodes`.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public List<Vector3> nodes = new List<Vector3>();
}
