/*
 * Plays a scripted stone drop once the player's parent comes within a trigger distance. Update
 * calls MoveUp once, and iTween then chains by method name on this object: MoveUp raises the stone
 * by offset1 over time1, onFallDown drops it from offset2 above falltarget over time2, and EndMove
 * picks a handler by stonetype. Collide sinks the target, the stone and each block and leaves
 * ItemPoLu copies behind; FallDown attaches an ItemObstacle to the stone; Move attaches one and
 * slides the stone along z. Prefabs and effects are loaded from Resources in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Stonefall : MonoBehaviour {

	private bool bStartRolling;
    //装备的障碍物
	private Animator m_animator;
	private Animation _ani;
	public float  startTriggerDistance=50;
	/// <summary>
	/// time1 and time2 are the seconds to rise and to fall, speed is the Move slide speed in units
	/// per second, offset1 is the rise height and offset2 the drop height.
	/// </summary>
	public float  time1=1, time2=1.5f,speed=10,offset1=3, offset2=20;
	public GameObject stone;
	public StoneType stonetype;
	public GameObject falltarget;
	public List<GameObject> block;//落砖的砖块

	private bool isTrigger;
	private GameObject Polu,Obstacle;
	private GameObject Effect_up,Effect_down,Effect_fade,Effect_move,Effect_smoke;
	// Use this for initialization
	void Start () {
		string pathPolu = "Prefabs/scenes/guodu/ItemPoLu";
		Polu = Resources.Load(pathPolu) as GameObject;
		string pathObstacle = "Prefabs/scenes/guodu/ItemObstacle";
		Obstacle = Resources.Load(pathObstacle) as GameObject;

		string pathup = "Prefabs/scenes/guodu/Effect_qizishangshen";
		Effect_up = Resources.Load(pathup) as GameObject;
		string pathdown = "Prefabs/scenes/guodu/Effect_light";
		Effect_down = Resources.Load(pathdown) as GameObject;
		string pathfade = "Prefabs/scenes/guodu/f3";
		Effect_fade = Resources.Load(pathfade) as GameObject;
		string pathmove = "Prefabs/scenes/guodu/Effect_huohua1";
		Effect_move = Resources.Load(pathmove) as GameObject;
		string pathsmoke= "Prefabs/scenes/guodu/Effect_guang 1";
		Effect_smoke = Resources.Load(pathsmoke) as GameObject;
		// Widens the trigger by the distance the player covers during the fall; at distance 50,
		// speed 20 and time2 1.5, the trigger becomes 80.
		startTriggerDistance = startTriggerDistance + MainPlayerController.Instance.speed * time2;
		bStartRolling = false;
		m_animator = GetComponentInChildren<Animator>();
		_ani= GetComponentInChildren<Animation>();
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

	private void MoveUp(){
		EffectUp();
		// The oncomplete names must match method names on this object, because iTween calls them
		// by string.
		iTween.MoveAdd(stone,iTween.Hash("y",offset1,"time",time1,"easetype",
			iTween.EaseType.linear, "oncomplete","onFallDown", "oncompletetarget",gameObject));
	}

	private void EffectUp(){
		GameObject effect = Instantiate(Effect_up) as GameObject;
		effect.transform.parent = stone.transform.parent;
		effect.transform.localPosition = stone.transform.localPosition;
	}
	private void onFallDown(){
		// The stone is deactivated while it is placed offset2 above falltarget's local position.
		// It is reactivated before it drops to this object's y minus offset2 over time2 with
		// easeInExpo.
		stone.SetActive(false);
		stone.transform.localPosition = falltarget.transform.localPosition+new Vector3(0,offset2,0);
		stone.SetActive(true);
		iTween.MoveTo(stone,iTween.Hash("y",transform.position.y-offset2,"time",time2,"easetype",
			iTween.EaseType.easeInExpo, "oncomplete","EndMove", "oncompletetarget",gameObject,
			"looptype", iTween.LoopType.none));
		GameObject effect = Instantiate(Effect_down) as GameObject;
		effect.transform.parent = stone.transform;
		effect.transform.localPosition =new Vector3(0,1.8f,-2.6f);

		GameObject e = Instantiate(Effect_smoke) as GameObject;
		e.transform.parent = falltarget.transform;
		e.transform.localPosition = Vector3.zero;
		// The smoke under falltarget is set active time2−0.3 seconds after the fall starts, and
		// again at each such interval, since EffectWaitTime loops without an exit.
		float time =time2-0.3f;
		StartCoroutine(EffectWaitTime(e,time));
		SoundManager.instance.PlayingSound("Sound_Scene_Qipan2");
	}
    IEnumerator EffectWaitTime(GameObject e, float time)
    {

        while (true)
        {
            yield return new WaitForSeconds(time);
            e.SetActive(true);
        }
    }


	public enum StoneType
	{
		Collide, // 碰撞
		FallDown,//下落障碍
		Move//移动障碍
	}

	private void EndMove(){
		switch (stonetype)
		{
		case StoneType.Collide:
				CollideHandler();
			break;
		case StoneType.FallDown:
				FallDownHandler();
			break;
		case StoneType.Move:
				MoveHandler();
			break;
		}
	}

	private void CollideHandler(){
		// Instantiated copies are reparented and their local position is set afterwards, so they
		// sit at the target's spot under the same parent.
		GameObject pl = Instantiate (Polu, falltarget.transform.localPosition, Quaternion.identity) as GameObject;
		pl.transform.parent = falltarget.transform.parent;
		pl.transform.localPosition =falltarget.transform.localPosition;
		GameObject pleffect = Instantiate(Effect_fade) as GameObject;
		pleffect.transform.parent = pl.transform;
		pleffect.transform.localPosition = new Vector3(0,7.5f,0);
		// The target and the stone sink to offset2 below this object over time2. Each block gets
		// the same debris, fade effect and sound and sinks the same way.
		iTween.MoveTo(falltarget,iTween.Hash("y",transform.position.y-offset2,"time",time2,"easetype",iTween.EaseType.easeInExpo,
			"looptype", iTween.LoopType.none));
		iTween.MoveTo(stone,iTween.Hash("y",transform.position.y-offset2,"time",time2,"easetype",iTween.EaseType.easeInExpo,
			"looptype", iTween.LoopType.none));
		if (block.Count > 0){
			for (int i = 0; i < block.Count; i++)
			{
				GameObject blockpl = Instantiate (Polu, block[i].transform.localPosition, Quaternion.identity) as GameObject;
				blockpl.transform.parent = block[i].transform.parent;
				blockpl.transform.localPosition =block[i].transform.localPosition;
				GameObject blockpleffect = Instantiate(Effect_fade) as GameObject;
				blockpleffect.transform.parent = blockpl.transform;
				blockpleffect.transform.localPosition = new Vector3(0,7.5f,0);
				SoundManager.instance.PlayingSound("Sound_Scene_Qipan1");
				iTween.MoveTo(block[i],iTween.Hash("y",transform.position.y-offset2,"time",time2,"easetype",
					iTween.EaseType.easeInExpo, "looptype",iTween.LoopType.none));
			}
		}
	}

	private void EffectFade(){
		GameObject effect = Instantiate(Effect_fade) as GameObject;
		effect.transform.parent = stone.transform.parent;
		effect.transform.localPosition = stone.transform.localPosition;
		effect.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// The obstacle becomes a child at the stone's origin, so it travels with the stone.
	/// </summary>
	private void FallDownHandler(){
		GameObject ob = Instantiate (Obstacle, falltarget.transform.localPosition, Quaternion.identity) as GameObject;
		ob.transform.parent = stone.transform;
		ob.transform.localPosition = Vector3.zero;
	}
	private void MoveHandler(){
		GameObject ob = Instantiate (Obstacle, transform.localPosition, Quaternion.identity) as GameObject;
		ob.transform.parent = stone.transform;
		ob.transform.localPosition = Vector3.zero;
		// The slide target is 90 units below this object's z. iTween's speed option sets units per
		// second instead of a duration, and EffectMove runs when the slide starts.
		float distance = 90;
		iTween.MoveTo(stone,iTween.Hash("z",transform.position.z-distance,"speed",speed,"easetype",iTween.EaseType.linear,"onstart","EffectMove","onstarttarget",gameObject));
	}
	private void EffectMove(){
		GameObject effect = Instantiate(Effect_move) as GameObject;
		effect.transform.parent = stone.transform;
		effect.transform.localPosition = Vector3.zero;
	}
	// Update is called once per frame
	void Update () {
		
		// Nothing is checked while the player is asleep or while the game status is 0.
		if (MainPlayerController.Instance._isSleep) return; // 如果在sleep状态，那么不检测
		if (AdminTools.Instance.GetGameStatus() != 0)
        {
			if(!bStartRolling){
				
				Vector3 originPosition = MainPlayerController.Instance.transform.parent.transform.position;
				
				float distance = Vector3.Distance(originPosition, transform.position);
				if(distance<=0 )
					distance= -distance;

				if( distance < startTriggerDistance )
				{
					bStartRolling = true;
				}
			}
            else if (!isTrigger)
            {
                // isTrigger makes MoveUp start the sequence only once, one frame after the
                // distance latch.
                MoveUp();
                isTrigger = true;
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
