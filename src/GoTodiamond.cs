using UnityEngine;

public class GoTodiamond : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	void OnClick ()
	{
		MoneyControl.Instance.SetDiamondShow ();
	}
}
