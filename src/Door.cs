/*
 * Opens a door when its matching key object enters the door's trigger. On the first contact from
 * an object on the Key layer, initKey uses _type to find the door's moving parts, the key by its
 * clone name and the opening effect, and then plays the door sound. When the entering object is
 * that key, the key is destroyed, the effect plays and moveDoor animates the door frame by frame
 * until it reaches its open position. Single doors look for their key under the door's parent, and
 * three-part doors look under the grandparent.
 */
using UnityEngine;
using System.Collections;

public class Door : MonoBehaviour
{
    //--------门类型
    public enum DoorType
    {
        eNull,
        eRedDoor,
        eGreedDoor,
        eYellowDoor,
        eThreeGreedDoor,
        eThreeRedDoor,
        eThreeYellowDoor,
    }
    /// <summary>
    /// _type chooses which children initKey looks up and how moveDoor opens the door. eNull leaves
    /// _key null, so no key opens such a door.
    /// </summary>
    public DoorType _type;
    GameObject _leftDoor;
    GameObject _rightDoor;
    GameObject _upDoor;
    GameObject _downDoor;
    GameObject _key;
    GameObject _doorOpenEffect;
    /// <summary>
    /// Both speeds are scaled by Time.deltaTime each frame, so _rotateSpeed is in degrees per
    /// second and _moveSpeed in units per second.
    /// </summary>
    public float _rotateSpeed = 100;
    public float _moveSpeed = 100;
    /// <summary>
    /// Each Min/Max pair is a band of localEulerAngles.y in which a turning door counts as open.
    /// Unity reports that angle in the 0 to 360 range, and a single threshold could be met at once
    /// after the value wraps around.
    /// </summary>
    public float _threeDoorEulerAnglesYMin = 100;
    public float _threeDoorEulerAnglesYMax = 110;
    /// <summary>
    /// The red door's upper part stops once its local Y reaches this value or more; the yellow
    /// door's lower part stops at _yellowDoorPostionY or less.
    /// </summary>
    public float _redDoorPostionY = 15;
    public float _yellowDoorPostionY = -15;
    public float _greedDoorEulerAnglesYMin = 220;
    public float _greedDoorEulerAnglesYMax = 240;

    // Use this for initialization
    void Start()
    {

    }
    //--------根据门的类型与分别通过
    //--------transform.FindChild 与 transform.parent.FindChild找到钥匙与左右门，
    //--------原理，门分两扇，开每一扇通过一个钥匙，同时开两扇，要同时通过两个钥匙（1左1右）
    void initKey()
    {
        // Three-part doors look up no separate leaves, because moveDoor turns the door's own
        // transform.
        switch (_type)
        {
            case DoorType.eRedDoor:
                _upDoor = transform.FindChild("doorUp").gameObject;
                _key = transform.parent.FindChild("keyRed(Clone)").gameObject;
                _doorOpenEffect = transform.FindChild("Effect_zhuangmen_r").gameObject;
                break;
            case DoorType.eGreedDoor:
                _leftDoor = transform.FindChild("doorLeft").gameObject;
                _rightDoor = transform.FindChild("doorRight").gameObject;
                _key = transform.parent.FindChild("keyGreed(Clone)").gameObject;
                _doorOpenEffect = transform.FindChild("Effect_zhuangmen_g").gameObject;
                break;
            case DoorType.eYellowDoor:
                _downDoor = transform.FindChild("doorDown").gameObject;
                _key = transform.parent.FindChild("keyYellow(Clone)").gameObject;
                _doorOpenEffect = transform.FindChild("Effect_zhuangmen_y").gameObject;
                break;
            case DoorType.eThreeGreedDoor:
                _key = transform.parent.parent.FindChild("keyGreedThree(Clone)").gameObject;
                _doorOpenEffect = transform.FindChild("Effect_zhuangmen_g").gameObject;
                break;
            case DoorType.eThreeRedDoor:
                _key = transform.parent.parent.FindChild("keyRedThree(Clone)").gameObject;
                _doorOpenEffect = transform.FindChild("Effect_zhuangmen_r").gameObject;
                break;
            case DoorType.eThreeYellowDoor:
                _key = transform.parent.parent.FindChild("keyYellowThree(Clone)").gameObject;
                _doorOpenEffect = transform.FindChild("Effect_zhuangmen_y").gameObject;
                break;
            default:
                break;
        }

        //播放音效
        SoundManager.instance.PlayingSound("Sound_Door");
    }

    // Update is called once per frame
    void Update()
    {

    }

    //--------通过钥匙碰撞开门
    public virtual void OnTriggerEnter(Collider other)
    {
        // Colliders on any other layer are ignored entirely.
        if (other.gameObject.layer == LayerMask.NameToLayer("Key"))
        {
            // The lookup waits for the first key contact, and the door sound inside initKey plays
            // each time the lookup runs.
            if (_key == null)
            { initKey(); }
            // Only the specific key object found by name opens the door; any other object on the
            // Key layer is ignored.
            if (_key && other.gameObject == _key)
            {
                Destroy(_key);
                _key = null;
                if (_doorOpenEffect)
                {
                    _doorOpenEffect.SetActive(true);
                    _doorOpenEffect.GetComponent<ParticleSystem>().Play();
                }
                StartCoroutine("moveDoor");
            }
        }
    }

    //--------开门移动动作
    IEnumerator moveDoor()
    {
        bool istrue = true;
        BoxCollider box = GetComponent<BoxCollider>();
        // Disabling the collider stops further trigger events while the door is opening.
        box.enabled = false;
        while (istrue)
        {
            switch (_type)
            {
                case DoorType.eRedDoor:
                    // Translate moves in the part's local space by default. At 100 units per
                    // second and 60 frames per second, each step is about 1.67 units, so the part
                    // can pass _redDoorPostionY by up to one step.
                    _upDoor.transform.Translate(Vector3.up * Time.deltaTime * _moveSpeed);
                    Debug.Log("eRedDoor Y:" + _upDoor.transform.localPosition.y);
                    if (_upDoor.transform.localPosition.y >= _redDoorPostionY)
                    {
                        istrue = false;
                        Debug.Log("_redDoorPostionY" + _redDoorPostionY);
                        Debug.Log("istrue");
                    }
                    break;
                case DoorType.eGreedDoor:
                    // The two leaves turn in opposite directions about world Y, and only the left
                    // leaf's angle ends the loop. Turning negatively from 0, its y wraps to just
                    // under 360 and falls toward the 220 to 240 band. At 100 degrees per second it
                    // reaches 240 after about 1.2 seconds.
                    _leftDoor.transform.Rotate(Vector3.up * Time.deltaTime * -_rotateSpeed, Space.World);
                    _rightDoor.transform.Rotate(Vector3.up * Time.deltaTime * _rotateSpeed, Space.World);
                    Debug.Log("eGreedDoor Y:" + _leftDoor.transform.localEulerAngles.y);
                    Debug.Log("eGreedDoor Y:" + _rightDoor.transform.localEulerAngles.y);
                    if (_leftDoor.transform.localEulerAngles.y >= _greedDoorEulerAnglesYMin)
                    {
                        if (_leftDoor.transform.localEulerAngles.y <= _greedDoorEulerAnglesYMax)
                        {
                            istrue = false;
                            Debug.Log("_greedDoorEulerAnglesYMax" + _greedDoorEulerAnglesYMax);
                            Debug.Log("istrue");
                        }
                    }
                    break;
                case DoorType.eYellowDoor:
                    // Mirrors the red case: the lower part moves down until its local Y reaches
                    // _yellowDoorPostionY or less.
                    _downDoor.transform.Translate(Vector3.up * Time.deltaTime * -_moveSpeed);
                    Debug.Log("eYellowDoor Y:" + _downDoor.transform.localPosition.y);
                    if (_downDoor.transform.localPosition.y <= _yellowDoorPostionY)
                    {
                        istrue = false;
                        Debug.Log("_yellowDoorPostionY" + _yellowDoorPostionY);
                        Debug.Log("istrue");
                    }
                    break;
                case DoorType.eThreeGreedDoor:
                case DoorType.eThreeRedDoor:
                case DoorType.eThreeYellowDoor:
                    // The whole door turns. Starting from 0 at 100 degrees per second, it enters
                    // the 100 to 110 band after about one second. At 60 frames per second each
                    // step is about 1.67 degrees, which is less than the 10-degree band width.
                    transform.Rotate(Vector3.up * Time.deltaTime * _rotateSpeed, Space.World);
                    Debug.Log("eThreeGreedDoor Y:" + transform.localEulerAngles.y);
                    if (transform.localEulerAngles.y >= _threeDoorEulerAnglesYMin)
                    {
                        if (transform.localEulerAngles.y <= _threeDoorEulerAnglesYMax)
                        {
                            istrue = false;
                            Debug.Log("this.transform.localEulerAngles.y" + transform.localEulerAngles.y);
                            Debug.Log("istrue");
                        }
                    }
                    break;
                default:
                    break;
            }
            // Yields for one frame between steps, so the opening is spread across frames.
            yield return 0;
        }
        yield return 0;
    }
}
