/*
 * Flips through a sprite sheet on the renderer's second material. OnEnable scales the texture to
 * one cell of countX by countY. Blink then adds 0.5 to the horizontal offset twice, each after
 * _time seconds, waits _timeTotal, resets the offset and picks a new wait between 3 and 4 seconds.
 */
using UnityEngine;
using System.Collections;

public class UVOffset : MonoBehaviour
{
	
	public int scrollSpeed = 1;
	public int countX = 1;
	public int countY = 1;

	public float _time = 0.2f;
	public float _timeTotal = 3f;
	float offsetX;
	float offsetY;
	Vector2 singleTexSize;
	int count;
	void OnEnable()
	{
		singleTexSize = new Vector2(1f / countX, 1f / countY);
		// The renderer needs at least two materials, since index 1 is used here and in Blink.
		gameObject.GetComponent<Renderer>().materials[1].mainTextureScale = singleTexSize;

		StartCoroutine("Blink");
	}

	IEnumerator Blink()
	{
		while (true)
		{
			yield return new WaitForSeconds(_time);
			offsetX += 0.5f;
			gameObject.GetComponent<Renderer>().materials[1].mainTextureOffset = new Vector2(offsetX, offsetY);

			yield return new WaitForSeconds(_time);
			offsetX += 0.5f;
			gameObject.GetComponent<Renderer>().materials[1].mainTextureOffset = new Vector2(offsetX, offsetY);	
			
			yield return new WaitForSeconds(_timeTotal);
			offsetX = 0f;

			_timeTotal = UnityEngine.Random.Range(3f, 4f);
		}
	}
}
