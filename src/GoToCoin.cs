using UnityEngine;

public class GoToCoin : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	void OnClick ()
	{
		MoneyControl.Instance.SetCoinShow ();
	}
}
