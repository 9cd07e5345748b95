/*
 * A track trigger that acts on the main player when something enters it. mCloudRoad 1 or 2 only
 * switches into or out of the cloud scene. Otherwise a plain platform (IsItem false, and the
 * entering collider not named Magnet) applies a speed boost, a roll action, a control setting and
 * an animation speed, then locks or frees sideways moves. An item platform or a Magnet collider
 * instead slows the animator, starts a roll with control enabled, attaches a glow effect to the
 * player, and tan undoes the roll 1.6 seconds later.
 */
using UnityEngine;
using System.Collections;

public class JumpPlatform : MonoBehaviour
{

		public float mfSpeed;
		public float mfAniInc;
		public float mtm;
		public float addTime;
		public float reduceTime;
		public bool mlast;
		public int mAction;
		public bool IsItem;
		private GameObject m_Effect;
		public string m_effect_path = "Effect_hero_DaoJuFaGuang";
		public string ActionName = "Skill";
		public bool mNoControl = true;
		public bool mLoop;
		
		public int mCloudRoad;

	public bool OpenJumpAndDown=false;
	
	public bool isSound = false;
		
		/// <summary>
		/// Acts only for colliders named JumpPlatform or Player. With OpenJumpAndDown set, it
		/// blocks left and right moves and sets the run blend to 1; without it, it lifts those
		/// limits and returns the blend to 0.
		/// </summary>
		private void OpenActionLim (Collider other)
		{
				if (other.name == "JumpPlatform" || other.name == "Player") {
						if (OpenJumpAndDown == true) {
								MainPlayerController.Instance.setPlayerCanControl (false);
								MainPlayerController.Instance.SetMainPlayerLimitAction (MainPlayerLimitActionStatus.LEFT);
								MainPlayerController.Instance.SetMainPlayerLimitAction (MainPlayerLimitActionStatus.RIGHT);
								Debug.Log ("进入滑行状态!!" + other.name);
								
								MainPlayerController.Instance.PlayerObject.GetComponent<AnimationMgr> ().ChangRunAnimation (1f);								MainPlayerController.Instance.NoSetMiddle = true;
						} else {
								Debug.Log ("解除滑行" + other.name);
								MainPlayerController.Instance.UnSetMainPlayerLimitAction (MainPlayerLimitActionStatus.LEFT);
								MainPlayerController.Instance.UnSetMainPlayerLimitAction (MainPlayerLimitActionStatus.RIGHT);
								MainPlayerController.Instance.PlayerObject.GetComponent<AnimationMgr> ().ChangRunAnimation (0f);

								MainPlayerController.Instance.NoSetMiddle = false;

						}
				}
		}
		
	
		
		// Use this for initialization
		void Start ()
		{
				// Set to Once so a CrossFade to ActionName plays a single time and then stops.
				GetComponent<Animation> ().wrapMode = WrapMode.Once;
		}
		
		// Update is called once per frame
		void Update ()
		{
		
		}

		public virtual void OnTriggerEnter (Collider other)
		{
				if (mCloudRoad == 1) {
						ScenePath.Instance.EnterCloudScene ();
				} else if (mCloudRoad == 2) {
						ScenePath.Instance.ExitCloudScene ();
				} else {
				if (IsItem == false && other.name!="Magnet") {
			if(isSound)SoundManager.instance.PlayingSound("ImpactElastic");
						if (ActionName != "Skill") {
								GetComponent<Animation> ().CrossFade (ActionName);
						}
						
						RoleCollision.Instace.Jiasutai (mfSpeed, mtm, addTime, reduceTime);
						if (mAction == 0) {
								CheckEnv.Instance.InTanQte=false;
						}
						
						MainPlayerController.Instance.Rolling (mAction);
						
						// OpenActionLim runs after this, so with OpenJumpAndDown set the player
						// ends without control whatever mNoControl holds.
						MainPlayerController.Instance.setPlayerCanControl (mNoControl);
						
						OpenActionLim (other);
						if (mlast == true) {
								MainPlayerController.Instance.ResetAniSpeed ();
						} else {
								MainPlayerController.Instance.SetAniIncSpeed (mfAniInc);
						}
				} else {
						
				Debug.Log("开始设置滑行");
				
						MainPlayerController.Instance.PlayerObject.GetComponent<Animator> ().speed = 0.2f;
						MainPlayerController.Instance.PlayerObject.GetComponent<Animator> ().SetInteger ("Rolling", 1);
						MainPlayerController.Instance.setPlayerCanControl (true);
						// The effect is loaded and created on the first such trigger only; later
						// triggers reuse it and re-parent it to the player at zero offset.
						if (m_Effect == null && !string.IsNullOrEmpty (m_effect_path)) {
								Object res = Resources.Load (m_effect_path);
								if (res != null) {
										m_Effect = Instantiate (res) as GameObject;
								}
						}
						if (m_Effect)
						{
							m_Effect.transform.localScale=new Vector3(1,1,1);
							m_Effect.transform.parent=MainPlayerController.Instance.transform;
							m_Effect.transform.localPosition=new Vector3(0,0,0);
						}
						StartCoroutine ("tan");
				}
				}
		}
	
	
	IEnumerator tan ()
		{
				yield return new WaitForSeconds (1.6f);
				MainPlayerController.Instance.PlayerObject.GetComponent<Animator> ().SetInteger ("Rolling", 0);
				MainPlayerController.Instance.setPlayerCanControl (false);
				MainPlayerController.Instance.PlayerObject.GetComponent<Animator> ().speed = 1f;
		}
}
