using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger placed on track objects. Its typetrigger value decides what happens when something
/// enters it. The player can enter or leave the seven-second road, which sets a shared flag and
/// adjusts the camera offset. The player can pick up a fruit coin, which sets a global flag, or
/// pass a rainbow circle, which plays a rush. The common-road rainbow runs a timed rise-and-fall
/// coroutine. CommonCoin has no entry case: those coins only act in Update, where, once the
/// fruit-coin flag is set, they drift toward a nearby player and are counted on contact.
/// </summary>
public class SevenSecondsTrigger : MonoBehaviour {
	public  TypeTrigger  typetrigger;
	AnimationMgr anim;
	/// <summary>
	/// Captured only in StartEnterSevenSceondsRoad on this same instance. On any other trigger
	/// instance it stays 0.
	/// </summary>
	float initialPlayerSpeed = 0;

	public enum TypeTrigger{
		SevenSceondsRoad=0,
		FruitCoin=1,
		CommonCoin,
		QuitTheSecondsRoad,
		RainbowCircle,
		CommonRoadRainbowCircle,
	}


	void OnTriggerEnter(Collider other)
	{
		// anim is fetched again on every entry, and every method below that uses anim depends on
		// this having run first.
		anim = MainPlayerController.Instance.PlayerObject.GetComponent<AnimationMgr>();
		switch (typetrigger) {
		//进入七秒体验路段
		case TypeTrigger.SevenSceondsRoad:
				StartEnterSevenSceondsRoad ();
				break;
		//吃到水果金币
		case TypeTrigger.FruitCoin:
				ReciveFruitCoin();
				break;
		//穿过彩虹圈
		case TypeTrigger.RainbowCircle:
			ThroughTheRainbowCircle ();
			break;
			//退出七秒体验路段
		case TypeTrigger.QuitTheSecondsRoad:
			WhenQuitThePipe ();
			break;
		case TypeTrigger.CommonRoadRainbowCircle:
			CommonRoadRainbow();
			break;

		default:
			break;
		}
	}
					
	void StartEnterSevenSceondsRoad()
	{
		Debug.Log ("进入七秒体验路段,控制镜头跟随");
		GameMessageMgr.Instance.isOnSevenRoad = true;
		anim.EnterSevenScendsRoad();
		initialPlayerSpeed = MainPlayerController.Instance.speed;
		ScenePath.Instance.end_speed = ScenePath.Instance.speed_step3;
		// The camera offset is three quarters of the vertical gap. For example, player y = 4 and
		// camera y = 0 give an offset of 3.
		CameraPosition.Instance.KeepTheDistanceForAxisOfCamera((MainPlayerController.Instance.PlayerObject.transform.position.y - Camera.main.transform.position.y) * 0.75f,0);
	}
	void ReciveFruitCoin()
	{
		Debug.Log ("水果金币");
		GameMessageMgr.Instance.isFruitCoinTrigger = true;
		// Deactivating the object makes this fruit coin fire only once.
		this.gameObject.SetActive(false);
	}


	void WhenQuitThePipe()
	{
		// Resets the camera axis offset to 0, undoing the offset applied on entry.
		CameraPosition.Instance.KeepTheDistanceForAxisOfCamera (0, 0);

		GameMessageMgr.Instance.isOnSevenRoad = false;
		anim.ExitSevenScendsRoad();
	}
	
	void CommonRoadRainbow(){
		StartCoroutine(CommonRoadRainbowIE());
	}

	IEnumerator CommonRoadRainbowIE(){
		GameObject Flyobj = MainPlayerController.Instance.Ship;
		// For the whole rush, the ship is hidden, the speed-up effect is attached 1.2 above the
		// player and speed is forced to 33. The earlier speed is kept in spe.
		Flyobj.SetActive(false);
		anim.HuaXingRush();
		GameObject obEffectForPlayer = Instantiate(Resources.Load("Prefabs/Effect/daoju/Effect_daoju_jiasu",typeof(GameObject)))as GameObject;
		obEffectForPlayer.transform.parent = MainPlayerController.Instance.PlayerObject.transform;
		obEffectForPlayer.transform.localPosition = new Vector3(0,1.2f,0);
		float spe = MainPlayerController.Instance.speed;
		MainPlayerController.Instance.speed = 33f;

		if (!ScenePath.Instance.mIsInFlyRoad) {
			// Off the fly road, the collider centre is raised to 3.7 while the player is lifted,
			// and it is set back to 0.7 at the end.
			MainPlayerController.Instance.PlayerObject.transform.parent.GetComponent<CapsuleCollider>().center = new Vector3(0,3.7f,0);
		}
		Vector3 vec = MainPlayerController.Instance.PlayerObject.transform.localPosition;
		float tim = 1.0f;
		// Rise phase: tim runs from 1 down to just below 0, so the height offset 2.5*(1-tim) grows
		// from 0 to about 2.5.
		while (tim >= 0) {
			tim -= Time.deltaTime;
			if (!ScenePath.Instance.mIsInFlyRoad) {
				MainPlayerController.Instance.PlayerObject.transform.localPosition =vec + new Vector3(0,2.5f*(1-tim),0);
			}
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		// After a 1 second hold, the old speed is restored, the effect is destroyed and the glide
		// animation ends, before the descent.
		MainPlayerController.Instance.speed =spe;
		Destroy(obEffectForPlayer);
		anim.HuaXingEnd();


		// Descent phase: it starts from the slightly negative tim left by the rise and runs until
		// tim passes -1. The offset 2.5*(1+tim) shrinks from about 2.5 to about 0.
		while (tim < 0&& tim >=-1.0f) {			
			tim -= Time.deltaTime;
			if (!ScenePath.Instance.mIsInFlyRoad) {
				MainPlayerController.Instance.PlayerObject.transform.localPosition =vec + new Vector3(0,2.5f*(1+tim),0);
			}
			yield return null;
		}

		if (!ScenePath.Instance.mIsInFlyRoad) {
			MainPlayerController.Instance.PlayerObject.transform.parent.GetComponent<CapsuleCollider>().center = new Vector3(0, 0.7f, 0);
		}
		Flyobj.SetActive(true);

		yield return null;
	}

	void ThroughTheRainbowCircle()
	{
		// Adds fruit-coin score and starts the rush animation, without the camera or speed changes
		// of the coroutines.
		ScoreMgr.Instance.SetFruitCoinScore();
		Debug.Log("穿越彩虹圈");
		anim.HuaXingRush();
	}
	
	
	/// <summary>
	/// 穿越彩虹圈后的华兴效果协程,让画面摇晃
	/// </summary>
	/// <param name="time">摇晃时间</param>
	/// <param name="angle">每秒旋转角度</param>
	/// <param name="delaytime">延迟时间</param>
	IEnumerator ThroughTheRainbowCircleIE(float time,float angle,float delaytime){
		// The camera orbits the player at angle degrees per second for time seconds. It moves
		// toward the player each frame while it is at least 0.5 away, at double the rate on x and
		// z compared with y.
		anim.SetFlySprint(true);
		GameObject obEffectForPlayer = Instantiate(Resources.Load("Prefabs/Effect/daoju/Effect_daoju_jiasu",typeof(GameObject)))as GameObject;
		obEffectForPlayer.transform.parent = MainPlayerController.Instance.PlayerObject.transform;
		obEffectForPlayer.transform.localPosition = new Vector3(0,1.2f,0);
		float initime = time;
		CameraPosition.Instance.StopCameraFollow();
		
		while (time >0){
			time -= Time.deltaTime;
			//华兴的旋转
			Camera.main.transform.LookAt(MainPlayerController.Instance.PlayerObject.transform);
			Camera.main.transform.RotateAround(MainPlayerController.Instance.PlayerObject.transform.position,Vector3.up,angle*Time.deltaTime);
			//保证镜头离人物不会太近
			if(Vector3.Distance(MainPlayerController.Instance.PlayerObject.transform.position,Camera.main.transform.position)
			   >= 0.5f){
				Camera.main.transform.position+=new Vector3((MainPlayerController.Instance.PlayerObject.transform.position.x-Camera.main.transform.position.x)*2*Time.deltaTime,
				                                            (MainPlayerController.Instance.PlayerObject.transform.position.y-Camera.main.transform.position.y)*1*Time.deltaTime,
				                                            (MainPlayerController.Instance.PlayerObject.transform.position.z-Camera.main.transform.position.z)*2*Time.deltaTime);
			}
			yield return null;
		}
		
		Transform parenttrans=Camera.main.transform.parent;
		Camera.main.transform.parent=MainPlayerController.Instance.PlayerObject.transform;
		// For delaytime seconds, the camera is parented to the player, the animator runs at 0.2
		// and speed is one fifth of initialPlayerSpeed. Afterwards the original camera parent and
		// the speeds are restored, and camera follow restarts.
		while (delaytime >0){
			delaytime -= Time.deltaTime;
			MainPlayerController.Instance.PlayerObject.GetComponent<Animator>().speed=0.2f;
			MainPlayerController.Instance.speed = initialPlayerSpeed/5;
			yield return null;
		}
		
		anim.SetFlySprint(false);
		anim.HuaXingEnd();
		Destroy(obEffectForPlayer);
		Camera.main.transform.parent=parenttrans;
		MainPlayerController.Instance.PlayerObject.GetComponent<Animator>().speed=1;
		MainPlayerController.Instance.speed=initialPlayerSpeed;
		CameraPosition.Instance.StartCamFollow(10f);
		
		yield return null;
	}
	
	void Update(){
		//金币逐渐靠近玩家
		if(GameMessageMgr.Instance.isFruitCoinTrigger && typetrigger == TypeTrigger.CommonCoin
		   && Vector3.Distance(MainPlayerController.Instance.PlayerObject.transform.position,this.transform.position)<=10f){
			// Each frame, the coin moves a fraction speed*deltaTime of the remaining gap. For
			// example, speed 10 and deltaTime 0.02 close 20% of the distance.
			this.transform.position += (MainPlayerController.Instance.PlayerObject.transform.position-this.transform.position)*MainPlayerController.Instance.speed*Time.deltaTime;
			if(Vector3.Distance(MainPlayerController.Instance.PlayerObject.transform.position,this.transform.position)<=0.5f){
				ScoreMgr.Instance.PlusScoreByCoin(1);
				// Counts collected coins under key 702 in ItemMap, adding the key with count 1 on
				// the first pickup.
				if (!GameMessageMgr.Instance.ItemMap.ContainsKey(702)) {
					GameMessageMgr.Instance.ItemMap.Add(702, 1);
				}
				else
				{
					GameMessageMgr.Instance.ItemMap[702]++;
				}

				// Deactivating the coin stops Update from counting it a second time.
				this.gameObject.SetActive(false);
			}
		}
	}
}
