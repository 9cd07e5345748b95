/*
 * Drives an AI runner's animation and lane position from trigger hits with items. An Item trigger
 * hit makes the runner slide, jump, or change lane according to the item type and the lane
 * AIController currently holds. The lane step itself shifts local x and records that position as
 * the lane's resting position. A per-frame coroutine casts a ray down onto the "Item" layer and
 * lifts the runner onto Broad3 or Broad4 surfaces. When nothing is below, it puts the runner back
 * at the recorded lane position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class AIAnimatorController : MonoBehaviour {
	
	/// <summary>
	/// Fetched in Start, so every RunTo, Revert and SetDead call must come after Start.
	/// </summary>
	private Animator m_anim;

    /// <summary>
    /// Local x offset applied by each single lane step in the Move and Set methods.
    /// </summary>
    public float MoveDistance = 1.0f;

    /// <summary>
    /// Height kept above the ray hit point while standing on a Broad3 or Broad4 item.
    /// </summary>
    public float m_fLocalY = 0.4f;


    private GameObject PlayerRay;
    /// <summary>
    /// Bitmask for the "Item" layer only; built in Awake, which runs before Start, so it is ready
    /// before CheckingOnTop first casts.
    /// </summary>
    private LayerMask mask;

    /// <summary>
    /// Last lane position written by a Move or Set call; CheckingOnTop restores it when the
    /// downward ray hits nothing, and it is the zero vector until the first lane move.
    /// </summary>
    private Vector3 m_NormalPos;


    public AICollisonFrontLeft m_AICollisionLeft; //中间车道左前方碰撞体

    private float m_TimeDuration = 0.7f; //持续时间


    void Start () {
		m_anim = this.GetComponent<Animator>();

        Reset();
	}
	
    void Awake()
    {
        mask = (1 << LayerMask.NameToLayer("Item"));

    }
    /// <summary>
    /// 一些复位的操作
    /// </summary>
	private void Reset()
	{


        // A new child is made on every Reset; placing it 0.1 above the pivot starts the downward
        // ray just above the runner's base.
        PlayerRay = new GameObject();
        PlayerRay.name = "PlayerRay";
        PlayerRay.transform.parent = this.transform;
        PlayerRay.transform.localPosition = new Vector3(0.0f, 0.1f, 0.0f);
        PlayerRay.transform.localRotation = Quaternion.identity;
        PlayerRay.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);



        // Started by string name, so it can only be stopped by the same name.
        this.StartCoroutine("CheckingOnTop");


	}

  

 


    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Item")
        {
            // The Item component may sit on the collider or on a parent; colliders with neither
            // are ignored.
            Item item = other.GetComponent<Item>();
            if (item == null)
            {
                item = other.GetComponentInParent<Item>();
            }
            if (item == null)
            {
                return;
            }
            if (item.typeItem == Item.TypeItem.Broad5)
            {
                this.RunToSlide();
            }
            else if (item.typeItem == Item.TypeItem.Obstacle || item.typeItem == Item.TypeItem.Broad1)
            {
                // Lane change around an obstacle: an outer lane always moves to the middle, and
                // the middle lane asks the front-left probe which side is free.
                switch (AIController.Instance.mRoadPos)
                {
                    case RoadPosition.Left:             // 左边=》右边
                        AIController.Instance.mRoadPos = RoadPosition.Middle;
                        this.RunToRight();
                        MoveRight();
                        break;
                    case RoadPosition.Right:            // 右边=》左边
                        this.RunToLeft();
                        MoveLeft();
                        AIController.Instance.mRoadPos = RoadPosition.Middle;
                        break;
                    case RoadPosition.Middle:           // 中间=》判断
                        // m_bAcross true means the front-left probe holds no obstacle, so the
                        // runner goes left; otherwise it goes right.
                        if (m_AICollisionLeft.m_bAcross)
                        {
                            this.RunToLeft();
                            MoveLeft();
                            AIController.Instance.mRoadPos = RoadPosition.Left;
                        }
                        else
                        {
                            this.RunToRight();
                            MoveRight();
                            AIController.Instance.mRoadPos = RoadPosition.Right;
                        }
                        break;
                    default:
                        break;
                }
            }
            else if (item.typeItem > Item.TypeItem.Broad1 && item.typeItem != Item.TypeItem.Broad4)
            {
                this.RunToJump();
            }
        }
        // Checked on every trigger entry whatever the tag, so death is only noticed when some
        // collider is entered.
        if (AIController.Instance.mTotalPlayerRunDistance > AIController.Instance.mMaxDistance) // 如果死亡
        {
			AIController.Instance.WalkSpeed = 0;
            this.SetDead();
        }
    }

    /// <summary>
    /// 检测碰撞点
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckingOnTop()
    {
        while (true)
        {

            // Casts along the object's own down axis, 10 units long, against the Item layer only.
            Vector3 down = -this.transform.up;
            Ray Ray = new Ray(PlayerRay.transform.position, down);
            RaycastHit hit;
            if (Physics.Raycast(Ray, out hit, 10f, mask.value))
            {
                GameObject obj = hit.transform.gameObject;
                Item item = obj.GetComponentInParent<Item>();
                if (item != null && item.typeItem == Item.TypeItem.Broad3)
                {
                    // Example: a hit at y = 2 with m_fLocalY 0.4 puts the runner at y = 2.4; hits
                    // on other item types leave the position unchanged.
                    this.transform.position = hit.point + new Vector3(0, m_fLocalY, 0);
                }
                else if (item != null && item.typeItem == Item.TypeItem.Broad4)
                {
                    this.transform.position = hit.point + new Vector3(0, m_fLocalY, 0);
                }
            }
            else
            {
                // No surface below, so the runner returns to the last lane position.
                this.transform.localPosition = m_NormalPos;
            }
            yield return null;
        }
    }

    IEnumerator ChangeLocalPosition()
    {
        yield return null;
    }


    /// <summary>
    /// AIPlayer 自身
    /// </summary>
    /// <returns></returns>
    IEnumerator AIDead()
    {
        // After 0.2 s it destroys AIController's own GameObject, not this component's.
        yield return new WaitForSeconds(0.2f);

        Destroy(AIController.Instance.gameObject);

    }

    public  void RunToLeft()
    {
        // Horizontal is -1 left, 1 right and 0 neutral; Vertical is 1 jump, -1 slide and 0
        // neutral, reset by the Revert methods.
        m_anim.SetInteger("Horizontal", -1);
    }

    public void RunToRight()
    {
        m_anim.SetInteger("Horizontal", 1);
    }

    public void RunToJump()
    {
        m_anim.SetInteger("Vertical", 1);
    }

    public void RunToSlide()
    {

        m_anim.SetInteger("Vertical", -1);
        
    }

    public void SetDead()
    {
        m_anim.SetBool("Dead", true);
    }

    public void RevertVertical()
    {
        m_anim.SetInteger("Vertical", 0);
    }

    public void RevertHorizontal()
    {
        m_anim.SetInteger("Horizontal", 0);
    }


    public void SetRight()
    {
        // Same x shift as MoveRight.
        this.transform.localPosition = new Vector3(this.transform.localPosition.x + MoveDistance, this.transform.localPosition.y, this.transform.localPosition.z);
        m_NormalPos = this.transform.localPosition;


    }

    public void SetLeft()
    {
        this.transform.localPosition = new Vector3(this.transform.localPosition.x - MoveDistance, this.transform.localPosition.y, this.transform.localPosition.z);
        m_NormalPos = this.transform.localPosition;

    }

    public void SetMiddle()
    {

       this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
        m_NormalPos = this.transform.localPosition;
    }


    public void MoveRight()
    {
        // Example: x = 0 with MoveDistance 1 becomes x = 1, and that becomes the new resting
        // position.
        this.transform.localPosition = new Vector3(this.transform.localPosition.x + MoveDistance, this.transform.localPosition.y, this.transform.localPosition.z);
        m_NormalPos = this.transform.localPosition;

    }

    public void MoveLeft()
    {
        this.transform.localPosition = new Vector3(this.transform.localPosition.x - MoveDistance, this.transform.localPosition.y, this.transform.localPosition.z);
        m_NormalPos = this.transform.localPosition;

    }

    public void MoveMiddle()
    {
      
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
            m_NormalPos = this.transform.localPosition;
      
    }

    private IEnumerator AddPosDuration()
    {
        float t = 0;
        float fTempLocal = 0.0f;
        while (t < m_TimeDuration)
        {
            fTempLocal = Time.smoothDeltaTime / m_TimeDuration;

            t += Time.smoothDeltaTime;

        }
        yield return null;
    }
    
}
