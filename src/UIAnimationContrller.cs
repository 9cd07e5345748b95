/*
 * Plays the move and scale steps set in the Inspector on this object through iTween, one after
 * another. Start launches Do, which turns each UIAnimationType into an iTween Hashtable with
 * ParseAnimation. Before starting a step it waits the previous step's "time". MoveAttribute and
 * ScaleAttribute are serializable entries: each uses its enum to pick one iTween argument and
 * holds the value in the matching field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIAnimationContrller : MonoBehaviour {

	public List<UIAnimationType> sequentialAnimationList;
	public List<UIAnimationType> parallelAnimationList;

	void OnEnable () {
	}
	void Start(){
		StartCoroutine("Do");
	}

	/// <summary>
	/// The wait before step i is only step i-1's "time"; its delay is not added. A step with time 1
	/// and delay 0.5 lets the next step start 1 s after it began, during its final half second. A
	/// step with speed but no time gives a wait of 0. Types other than MoveTo and ScaleTo are
	/// skipped and leave previousTime unchanged.
	/// </summary>
	IEnumerator Do(){
		float previousTime = 0f;
		for (int i = 0; i < sequentialAnimationList.Count;i++ ) {
			if(sequentialAnimationList[i].animationType == AnimationType.MoveTo){
				Hashtable args = ParseAnimation(sequentialAnimationList[i]);
				if(i == 0){
					// The first step starts without waiting for any earlier time.
					yield return new WaitForSeconds(0f);
				}
				else{
					yield return new WaitForSeconds(previousTime);
				}
				iTween.MoveTo(gameObject,args);
				// The value stored under "time" comes from argsTime, a float, so the unboxing cast
				// matches.
				previousTime = args.ContainsKey("time") ? (float)args["time"] : 0f;
			}else if(sequentialAnimationList[i].animationType == AnimationType.ScaleTo){
				Hashtable args = ParseAnimation(sequentialAnimationList[i]);
				if(i == 0){
					yield return new WaitForSeconds(0f);
				}
				else{
					yield return new WaitForSeconds(previousTime);
				}
				iTween.ScaleTo(gameObject,args);
				previousTime = args.ContainsKey("time") ? (float)args["time"] : 0f;
			}
		}
	}

	/// <summary>
	/// Each entry adds one key, so two entries with the same functionName in one list make
	/// Hashtable.Add throw. Animation types other than MoveTo and ScaleTo return an empty table.
	/// </summary>
	public Hashtable ParseAnimation(UIAnimationType animation){
		
		Hashtable args = new Hashtable();
		if(animation.animationType == AnimationType.MoveTo){
			for(int i = 0;i<animation.moveAttributeList.Count;i++){
				
				switch (animation.moveAttributeList[i].functionName) {
				case MoveAttribute.MoveFuncName.mDelayTime:
					args.Add("delay",animation.moveAttributeList[i].argsDelayTime);
					break;
				case MoveAttribute.MoveFuncName.mEaseType:
					args.Add("easetype",animation.moveAttributeList[i].argsEaseType);
					break;
				case MoveAttribute.MoveFuncName.mLoopType:
					args.Add("looptype",animation.moveAttributeList[i].argsLoopType);
					break;
				case MoveAttribute.MoveFuncName.mPosition:
					args.Add("position",animation.moveAttributeList[i].argsPositon);
					break;
				case MoveAttribute.MoveFuncName.mSpeed:
					args.Add("speed",animation.moveAttributeList[i].argsSpeed);
					break;
				case MoveAttribute.MoveFuncName.mTime:
					args.Add("time",animation.moveAttributeList[i].argsTime);
					break;
				default:
					break;
				}
			}
		}else if(animation.animationType == AnimationType.ScaleTo){
			for(int i = 0;i<animation.scaleAttributeList.Count;i++){
				
				switch (animation.scaleAttributeList[i].functionName) {
				case ScaleAttribute.ScaleFuncName.mDelayTime:
					args.Add("delay",animation.scaleAttributeList[i].argsDelayTime);
					break;
				case ScaleAttribute.ScaleFuncName.mEaseType:
					// The scale branch uses the keys "easeType" and "loopType", whereas the move
					// branch uses "easetype" and "looptype".
					args.Add("easeType",animation.scaleAttributeList[i].argsEaseType);
					break;
				case ScaleAttribute.ScaleFuncName.mLoopType:
					args.Add("loopType",animation.scaleAttributeList[i].argsLoopType);
					break;
				case ScaleAttribute.ScaleFuncName.mPosition:
					// For scale steps, mPosition supplies the target scale, taken from
					// argsPositon.
					args.Add("scale",animation.scaleAttributeList[i].argsPositon);
					break;
				case ScaleAttribute.ScaleFuncName.mSpeed:
					args.Add("speed",animation.scaleAttributeList[i].argsSpeed);
					break;
				case ScaleAttribute.ScaleFuncName.mTime:
					args.Add("time",animation.scaleAttributeList[i].argsTime);
					break;
				default:
					break;
				}
			}
		}
		
		return args;
	}
}

[System.Serializable]

public class MoveAttribute{

	/// <summary>
	/// Only the field that matches functionName is read; the other fields of the entry are ignored.
	/// </summary>
	public enum MoveFuncName{
		mPosition,
		mSpeed,
		mTime,
		mDelayTime,
		mLoopType,
		mEaseType
	}
	public MoveFuncName functionName;
	/*
	 *移动动画
	 *使用的参数：
	 * position type:Vector3 
	 * speed type:float  
	 * time type:float description:这个参数和speed是互斥的，即两个中只能有一个起作用,如果有两个都赋值，使用time参数.
	 * delay type:float  description:iTween将会等待这参数指定的秒数之后才开始移动.
	 * loopType type:LoopType  description:iTween怎样循环.
	 * easeType type:EaseType  description:iTween怎样移动,实际上iTween 额定义参数是easetype，但是这个参数是错误的.
	 * 
	 * */
	public float argsSpeed;
	public float argsTime;
	public float argsDelayTime;
	public Vector3 argsPositon;
	public iTween.LoopType argsLoopType;
	public iTween.EaseType argsEaseType;
	
}

[System.Serializable]
public class ScaleAttribute{
	
	/// <summary>
	/// Same choices as MoveFuncName, applied to scaleAttributeList.
	/// </summary>
	public enum ScaleFuncName{
		mPosition,
		mSpeed,
		mTime,
		mDelayTime,
		mLoopType,
		mEaseType
	}
	public ScaleFuncName functionName;
	/*
	 *移动动画
	 *使用的参数：
	 * position / scale type:Vector3 
	 * speed type:float  
	 * time type:float description:这个参数和speed是互斥的，即两个中只能有一个起作用,如果有两个都赋值，使用time参数.
	 * delay type:float  description:iTween将会等待这参数指定的秒数之后才开始移动.
	 * loopType type:LoopType  description:iTween怎样循环.
	 * easeType type:EaseType  description:iTween怎样移动,实际上iTween 额定义参数是easetype，但是这个参数是错误的.
	 * 
	 * */
	public float argsSpeed;
	public float argsTime;
	public float argsDelayTime;
	public Vector3 argsPositon;
	public iTween.LoopType argsLoopType;
	public iTween.EaseType argsEaseType;
	
}
