/*
 * Moves a placed obstacle once the player's parent comes within startRollingDistance. Start
 * freezes its animation if the player is asleep. Update, while the game status is nonzero, latches
 * bStartRolling and from then on shifts the object each frame at a rate tied to player speed. It
 * moves only while a child BoxCollider is enabled and the player is not DEAD.
 */
using UnityEngine;


public class ItemRolling : MonoBehaviour {

	private float rotateSpeed;
	private float currentAngle;
	private Vector3 direction;

	private Vector3 direction1;
	private bool bStartRolling;
	private bool isTrigger;

    //装备的障碍物
	private Animator m_animator;
	private Animation _ani;

	public float  startRollingDistance=50;
	public Direction m_direction=Direction.forward; // 默认前进
	/// <summary>
	/// Distances to cover along z (vertical) and x (horizon). Vertical must stay below
	/// startRollingDistance, or a message is logged instead of moving.
	/// </summary>
	public float horizon,vertical;
	// 移动方向枚举
	public enum Direction
	{
		NULL,
		forward,
		back,
		left,
		right,
	}
	//设定转动轴线
	// Use this for initialization
	void Start () {
		m_animator = GetComponentInChildren<Animator>();
		_ani= GetComponentInChildren<Animation>();
		rotateSpeed = 100;
		currentAngle=0;
		direction = new Vector3(1f, 0, 0f);
		direction1 = new Vector3(0, 0, 1f);
		bStartRolling = false;
		if (MainPlayerController.Instance._isSleep)
		{
			if(_ani){
				_ani.Stop();
			}
			else if(m_animator){
				m_animator.SetBool("Walk", false);
				m_animator.SetBool("Sleep", true);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (MainPlayerController.Instance._isSleep) return; // 如果在sleep状态，那么不检测
		if (AdminTools.Instance.GetGameStatus() != 0)
        {
			if(!bStartRolling){
				//当前游戏所在位置和视频相机的位置
				Vector3 originPosition = MainPlayerController.Instance.transform.parent.transform.position;
				//判断距离和开始触发的距离
				float distance = Vector3.Distance(originPosition, transform.position);
				if(distance<=0 )
					distance= -distance;

				if( distance < startRollingDistance )
				{
					bStartRolling = true;
				}
			}
            else {
				// isTrigger latches only when an Animator exists, so without one this check
				// repeats every frame.
				if (!isTrigger)
				{
					if (m_animator != null)
					{
						m_animator.SetBool("Walk", true);
						isTrigger = true;
					}
                    if (transform.name == "FK_roadblock47(Clone)")
                    {
                        transform.FindChild("Effect_daoju_xiaofangfshuang").gameObject.SetActive(true);
                    }
                }
                if (GetComponentInChildren<BoxCollider>() != null&& GetComponentInChildren<BoxCollider>().enabled && !MainPlayerController.Instance.IsMainPlayerStatusSet(MainPlayerStatus.DEAD))
                {
					//根据方向，朝指定方向移动
					if (startRollingDistance > vertical){
						if(m_direction == Direction.forward)
						{
							transform.localPosition -= direction1 *  Time.deltaTime *(vertical/(startRollingDistance-vertical)) * MainPlayerController.Instance.speed;
						}			
						if(m_direction == Direction.back)
						{
							transform.localPosition -= (-direction1) *  Time.deltaTime * (vertical/(startRollingDistance+vertical)) *MainPlayerController.Instance.speed;
						}    
						if(m_direction == Direction.left)
						{
							transform.localPosition -= (-direction) *  Time.deltaTime * (horizon/startRollingDistance)*MainPlayerController.Instance.speed;
						}       
						if(m_direction == Direction.right)
						{
							transform.localPosition -= direction *  Time.deltaTime * (horizon/startRollingDistance) * MainPlayerController.Instance.speed;
						}   

					}else{
						Debug.Log("trigger distance longer than move distance");
					}
				}

            }
		}
	}

	// 暂停动态道具动画
	private void setDynamicItemStop(){
		
		// Legacy Animation takes priority over an Animator. With an Animator, stop sets Sleep and
		// clears Walk, and play reverses them.
		if(_ani)
		{
			
			_ani.Stop();
		}
		else if(m_animator)
		{
			m_animator.SetBool("Walk", false);
			m_animator.SetBool("Sleep", true);
		}
			
		Debug.Log("setDynamicItemStop");
	}

	// 启动动态道具动画
	private void setDynamicItemPlay(){

		if(_ani)
		{
			
			_ani.Play();
		}
		else if(m_animator)
		{
			m_animator.SetBool("Sleep", false);
			m_animator.SetBool("Walk", true);
		}

		Debug.Log("setDynamicItemPlay");
	}
}
