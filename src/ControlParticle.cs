/*
 * Every frame, and in the editor as well, sets the render queue of the renderer's shared material
 * to renderQueue.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ControlParticle : MonoBehaviour {

	// Use this for initialization
	public ControlParticle () {
        
	}
	
	// Update is called once per frame
	void Update () {
        if (GetComponent<Renderer>() != null && GetComponent<Renderer>().sharedMaterial != null)
        {
            // sharedMaterial is the material asset, so every renderer that uses it gets this
            // queue.
            GetComponent<Renderer>().sharedMaterial.renderQueue = renderQueue;
        }
        // With runOnlyOnce set, play mode applies the value once and then turns the component off.
        if (runOnlyOnce && Application.isPlaying)
        {
            enabled = false;
        }
	}

    public bool runOnlyOnce = false;
    public int renderQueue = 3000;
}
