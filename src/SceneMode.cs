/*
 * Tags a scene object with a map node type; path_node_t chains path nodes through nextObj, each
 * with its transforms and splines.
 */
using UnityEngine;


public class SceneMode : MonoBehaviour {

    public MAP_NODE_TYPE map_type;
	void Awake () {
	
	}

	void Start () {
	
	}
}

//路径点信息
public class path_node_t
{
    public MAP_STATE map_state;
    public MAP_NODE_TYPE type;
    public int sceneId;
    public Transform mTsf;
    public Transform mTsfCha;
    public Spline spline;
    public Spline splineCha;
    public path_node_t nextObj;
    public string scene_str;
    public Spline mSplineCam;
}
