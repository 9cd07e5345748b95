/*
 * Each GUI pass places this object where TargetObject appears on screen, mapped into the NGUI
 * camera of this object's layer. It then draws NumberLabel's text as digits cut from one texture
 * strip that holds 0–9 side by side. Start must load the strip before OnGUI draws.
 */
using UnityEngine;

public class ShowPictureNumbers : MonoBehaviour
{

	public GameObject TargetObject;
	public UILabel NumberLabel;


	private Object[] texmube;
	private Object texture;


	// Use this for initialization
	void Start ()
	{
		
		// 加载目录下的图片
		texmube = Resources.LoadAll ("TextureNumber");
		
		
		// 加载单张图片
		texture = Resources.Load ("TextureNumber/img_num1_01");


	}
	void OnGUI ()
	{
		

		
		Camera mCam = NGUITools.FindCameraForLayer (TargetObject.layer);		//NGUI中的UILabel需要以摄像机做引用
		Camera mCamRL = NGUITools.FindCameraForLayer (gameObject.layer);	//NGUI中的UILabel的摄像机

		Vector3 pos = mCam.WorldToScreenPoint (TargetObject.transform.position);	//获取目标的世界转屏幕坐标
		Vector3 screenPos = pos;
		pos = mCamRL.ScreenToWorldPoint (pos);					//再将屏幕坐标转NGUI摄像机的世界坐标
		pos.z = 0f;									//将Z坐标信息清零

		transform.position = pos;


		float x = screenPos.x;
		float y = Screen.height - screenPos.y;

		DrawImageNumber (x, y, NumberLabel);


		

		

		
	}


	//注意：参数x y 都是单个数字的坐标，不能是四个数字的
	/// <summary>
	/// 画数字图片
	/// </summary>
	/// <param name="x">X.</param>
	/// <param name="y">Y.</param>
	/// <param name="NumberLabel">NumberLabel.</param>
	private void DrawImageNumber (float x, float y, UILabel NumberLabel)
	{

		char[] numArr = NumberLabel.text.ToCharArray ();//把一个数字 40235 变成数组 40235

		// 获取图片的宽高
		Texture2D resources = (Texture2D)texture;
		//因为数字图中的数字是0~9共10个,所以用整个图片的宽/10就是每个数字图所在的宽了
		int width = (resources.width) / 10;
		//高不变
		int height = resources.height;
		// 逐个画出每个数字
		foreach (char num in numArr) {
			// Every character must be a digit 0–9, since int.Parse throws on any other; i picks
			// that digit's tenth of the strip.
			int num1 = int.Parse (num.ToString ());
			int i = num - '0';
			
			
			// Digit 3 samples UV x from 0.3 to 0.4. A 200-pixel strip gives 20-pixel digits, so
			// "402" is drawn at x, x+20 and x+40.
			GUI.DrawTextureWithTexCoords(
				new Rect(x,y,width,height)//UV纹理展开后，第一个数图片绘画坐标
				,resources//数字总图
				,new Rect(0.1f * i, 0f, 0.1f, 1f)//数字总图的UV，如果只是单张图，随便写0 0 1 1就把整张图传到它的坐标系里
				,true//开启透明混合
				);
			
			x += width;

		}

	}


}
