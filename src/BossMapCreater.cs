/*
 * Builds a rotating boss track. Start rings 15 road prefab copies around this object's local X
 * axis, and Update turns the ring at a rate derived from the main player's speed. A boss prefab
 * hangs under a pair of pivot nodes beside the ring, and the static Instance gives other scripts
 * this creator once Awake has run.
 */
using UnityEngine;

class BossMapCreater : MonoBehaviour
{

    public static BossMapCreater Instance;
    GameObject bossRoad;
    GameObject bossNode;
    GameObject bulletNode;
    float angleSpeed;
    float deltaAngle;

    void Awake() {
        Instance = this;        //实例化对象
    }
    GameObject CreateGameObject(string name)            //获的预制体中的对象
    {
        Object assetObj = Resources.Load(name);  
        GameObject o = Instantiate(assetObj) as GameObject;
        GameObject controlNode = new GameObject();
        controlNode.name = "ctrlNode";
        controlNode.transform.parent = transform.parent.transform;
        // The control node sits 290.276 below and its child distance node 290.276 back up, so the
        // prefab starts near the parent's origin. Any rotation of the control node, such as the -3
        // degree tilt here, swings the prefab around that lower pivot. This object must have a
        // parent.
        controlNode.transform.localPosition = new Vector3(0, -290.276f, 0);
        controlNode.transform.localRotation = Quaternion.Euler(new Vector3(-3, 0, 0));
        controlNode.transform.localScale = Vector3.one;
        GameObject distanceNode = new GameObject();
        distanceNode.name = "distanceNode";
        distanceNode.transform.parent = controlNode.transform;
        distanceNode.transform.localPosition = new Vector3(0, 290.276f, 0);
        distanceNode.transform.localRotation = Quaternion.identity;
        distanceNode.transform.localScale = Vector3.one;
        o.transform.parent = distanceNode.transform;
        o.transform.localPosition = Vector3.zero;
        o.transform.localRotation = Quaternion.identity;
        o.transform.localScale = Vector3.one;
        return controlNode;
    }
    void Start()
    {
        for (int i = 0; i < 15; i++)
        {
            Object roadObj = Resources.Load("Prefabs/FK_road_c");
            bossRoad = Instantiate(roadObj) as GameObject;
            bossRoad.transform.parent = transform;
            bossRoad.transform.localPosition = Vector3.zero;
            // 24 degrees times 15 copies closes a full 360 degree ring.
            bossRoad.transform.localRotation = Quaternion.Euler(new Vector3((24 * i), 0, 0));
            bossRoad.transform.localScale = Vector3.one;
        }
        // MainPlayerController.Instance must be set by now. Example: speed 10 gives 10 * 360 /
        // 1823.8622, about 1.97 degrees per second.
        angleSpeed = MainPlayerController.Instance.speed * 360 / 1823.8622f;
        deltaAngle = 0;
        bossNode = CreateGameObject("Prefabs/Boss1/Run");
    }

    void Update()
    {
        // The angle keeps growing without wrapping and is applied negated about X.
        deltaAngle += angleSpeed * Time.deltaTime;
        transform.localRotation = Quaternion.Euler(new Vector3(-deltaAngle, 0, 0));
    }
}
