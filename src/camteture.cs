/*
 * Renders m_camera into a 512 by 512 RenderTexture and shows it on a RawImage. Update periodically
 * reassigns the same texture to both.
 */
using UnityEngine;
using UnityEngine.UI;

public class camteture : MonoBehaviour {
    public RenderTexture sourceTexture;
    public RawImage texture;
    public Camera m_camera;
    int i = 0;
    // Use this for initialization
    void Start () {
        sourceTexture = new RenderTexture(512, 512, 1);
        m_camera.targetTexture = sourceTexture;
        texture.texture = m_camera.targetTexture;
        m_camera.depth = 0;
    }
	
	void Update () {
	    // Because i is reset to 0 and then incremented to 1, the reassignment runs on the third
	    // frame and then every second frame.
	    if(i>1)
        {
            m_camera.targetTexture = sourceTexture;
            texture.texture = m_camera.targetTexture;
            i = 0;
        }
        i++;
	}
}
