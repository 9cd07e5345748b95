/*
 * Scrolls the material's main texture each frame by speed times delta, wrapping both offsets into
 * 0 to 1 with Floor, so 1.3 becomes 0.3.
 */
using UnityEngine;

public class UVScroll : MonoBehaviour
{
	float offsetX;
	float offsetY;
	public float scrollSpeedX = 5.0f;
	public float scrollSpeedY = 5.0f;
	
	void Start()
	{
		offsetX = 0f;
		offsetY = 0f;
	}
	
	void Update()
	{
		offsetX += Time.deltaTime * scrollSpeedX;			
		offsetX = offsetX - Mathf.Floor(offsetX);

		offsetY += Time.deltaTime * scrollSpeedY;
		offsetY = offsetY - Mathf.Floor(offsetY);

		gameObject.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
	}
}
