/*
 * On Awake, adds every character of the Config/chinese text asset to the base font's texture,
 * loading that text once into a static shared by all instances.
 */
using UnityEngine;

public class FontLoad : MonoBehaviour 
{

	public Font baseFont;
	private static string chineseTxt = null;
	
	void Awake()
	{
		FixBrokenWord();
	}
	
	void FixBrokenWord()
	{
		if(chineseTxt == null)
		{
			TextAsset txt = Resources.Load("Config/chinese") as TextAsset;
			chineseTxt = txt.ToString();
		}
		
		baseFont.RequestCharactersInTexture(chineseTxt);
		Texture tex = baseFont.material.mainTexture;
		Debug.Log(string.Format("texture:{0}   {1}",tex.width, tex.height));
	}
}
