/*
 * Makes a key fly to its matching door once the main player touches it. On the first trigger
 * contact, initTargetDoor uses _type to find the door among the key's siblings, along with the
 * door's keyTarget child and the key's two effects. It then plays a pickup sound and stores
 * keyTarget's world position. When the object that touched the key is MainPlayerController's
 * object, the key stands upright and swaps its glow for a flying effect. flyToTargetDoor then
 * eases the key toward the stored point, and Door opens when this key enters its trigger.
 */
using UnityEngine;
using System.Collections;

public class Key : MonoBehaviour {

    //--------钥匙类型
    public enum KeyType
    {
        eNull,
        eRedKey,
        eGreedKey,
        eYellowKey,
        eThreeRedKey,
        eThreeGreedKey,
        eThreeYellowKey,
    }
    /// <summary>
    /// _type chooses the door name searched under the key's parent and the colour of the fly
    /// effect. Three-part keys look under doorThree(Clone) for their own leaf.
    /// </summary>
    public KeyType _type;
    GameObject _targetDoor;
    Vector3 _targetPos;
    GameObject _keyFlyEffect;
    GameObject _keyOrgEffect;
	// Use this for initialization
	void Start () {
	
	}
    //--------根据钥匙的类型与分别通过
    //--------transform.parent.FindChild找到自己对应的门,再通过门的transform.FindChild找到对应的关键点
    void initTargetDoor()
    {
        switch (_type)
        {
            case KeyType.eRedKey:
                GameObject redDoor = transform.parent.FindChild("doorRed(Clone)").gameObject;
                if (redDoor)
                {
                    _targetDoor = redDoor.transform.FindChild("keyTarget").gameObject;
                } 
                // Effect_daoju_faguang is the idle effect that is turned off at pickup; the
                // coloured Effect_key child is turned on for the flight.
                _keyFlyEffect = transform.FindChild("Effect_key_r").gameObject;
                _keyOrgEffect = transform.FindChild("Effect_daoju_faguang").gameObject;
                break;
            case KeyType.eGreedKey:
                GameObject greedDoor = transform.parent.FindChild("doorGreed(Clone)").gameObject;
                if (greedDoor)
                {
                    _targetDoor = greedDoor.transform.FindChild("keyTarget").gameObject;
                } 
                _keyFlyEffect = transform.FindChild("Effect_key_g").gameObject;
                _keyOrgEffect = transform.FindChild("Effect_daoju_faguang").gameObject;
                break;
            case KeyType.eYellowKey:
                GameObject yellowDoor = transform.parent.FindChild("doorYellow(Clone)").gameObject;
                if (yellowDoor)
                {
                    _targetDoor = yellowDoor.transform.FindChild("keyTarget").gameObject;
                } 
                _keyFlyEffect = transform.FindChild("Effect_key_y").gameObject;
                _keyOrgEffect = transform.FindChild("Effect_daoju_faguang").gameObject;
                break;
            case KeyType.eThreeRedKey:
                GameObject threeRedDoor = transform.parent.FindChild("doorThree(Clone)/threeRedDoor").gameObject;
                if (threeRedDoor)
                {
                    _targetDoor = threeRedDoor.transform.FindChild("keyTarget").gameObject;
                } 
                _keyFlyEffect = transform.FindChild("Effect_key_r").gameObject;
                _keyOrgEffect = transform.FindChild("Effect_daoju_faguang").gameObject;
                break;
            case KeyType.eThreeGreedKey:
                GameObject threeGreedDoor = transform.parent.FindChild("doorThree(Clone)/threeGreedDoor").gameObject;
                if (threeGreedDoor)
                {
                    _targetDoor = threeGreedDoor.transform.FindChild("keyTarget").gameObject;
                } 
                _keyFlyEffect = transform.FindChild("Effect_key_g").gameObject;
                _keyOrgEffect = transform.FindChild("Effect_daoju_faguang").gameObject;
                break;
            case KeyType.eThreeYellowKey:
                GameObject threeYellowDoor = transform.parent.FindChild("doorThree(Clone)/threeYellowDoor").gameObject;
                if (threeYellowDoor)
                {
                    _targetDoor = threeYellowDoor.transform.FindChild("keyTarget").gameObject;
                } 
                _keyFlyEffect = transform.FindChild("Effect_key_y").gameObject;
                _keyOrgEffect = transform.FindChild("Effect_daoju_faguang").gameObject;
                break;           
            default:
                break;
        }

        //播放音效
        SoundManager.instance.PlayingSound("GetItem");

        if (_targetDoor)
        {
            // TransformPoint of the origin gives keyTarget's world position, stored once here.
            // Later movement of the door or the key does not change _targetPos.
            _targetPos = _targetDoor.transform.TransformPoint(0, 0, 0);
        } 
    }

	// Update is called once per frame
	void Update () {
	
	}

    //--------碰到主角后，调用飞向门的方法
    public virtual void OnTriggerEnter(Collider other)
    {
        // Runs on the first trigger contact from any collider, not only the player, so the pickup
        // sound can play before the player arrives. It runs again on each contact while no target
        // has been found.
        if (_targetDoor == null)
        { initTargetDoor(); }
        if (other.gameObject == MainPlayerController.Instance.gameObject)
        {
            if (_targetDoor)
            {  
                //--------对应关系，一扇门需要两个钥匙开启，
                //--------这里将钥匙直接竖起来飞向对应的左右门才便于理解因为钥匙这样飞不用做旋转
                this.transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
                if (_keyFlyEffect)
                {
                    _keyFlyEffect.SetActive(true);
                    _keyFlyEffect.GetComponent<ParticleSystem>().Play();
                }
                if (_keyOrgEffect)
                {
                    _keyOrgEffect.SetActive(false);
                }
                StartCoroutine("flyToTargetDoor");
            }	
        }
    }
    //--------飞向门的方法
    IEnumerator flyToTargetDoor()
    {
        bool istrue = true;
        while (istrue)
        {
            // Each frame covers deltaTime*10 of the remaining distance, about a sixth at 60 frames
            // per second. From 6 units away the first step is about 1 unit, and the steps shrink
            // as the key nears the target.
            transform.position = Vector3.Lerp(this.transform.position, _targetPos, Time.deltaTime*10);
            if (this.transform.position.Equals(_targetPos))
            {
                istrue = false;
            }
            yield return 0;
        }
        yield return 0;
    }
}
