/*
 * Plays a sprite-sheet animation by moving the material's texture offset to one grid cell each
 * frame, with the cell chosen from the elapsed time.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
	//number of columns in the image grid
	public int uvX = 4;
	//number of rows in the image grid
	public int uvY = 2;
	//number of frames per second
	public float fps = 24.0f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		//get the index of the frame to use
		int index = (int)(Time.time * fps);
		//loop around to the beginning if you go past the end
		index = index % (uvX * uvY);
		//size of each cell
		Vector2 size = new Vector2(1.0f/uvX, 1.0f/uvY);
		//split into horizontal and vertical index
		var uIndex = index % uvX;
		// With uvX 4, uvY 2 and 24 fps at 0.3 s, the index is 7, giving column 3 and row 1, so the
		// offset is (0.75, 0), the bottom-right cell.
		var vIndex = index / uvX;
		//build offset
		//v coordinate is the bottom of the image in opengl so we need to invert
		Vector2 offset = new Vector2(uIndex * size.x, (1.0f - size.y) - vIndex * size.y);
		
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
		// Scaling the texture down to one cell size makes only that frame show.
		GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);
	}
}
