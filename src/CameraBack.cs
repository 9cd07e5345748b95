/*
 * On each GUI repaint, draws _texture through _material and then out_texture on top of it, both
 * into the rectangle given by _x, _y, _w and _h.
 */
using UnityEngine;

public class CameraBack : MonoBehaviour
{
    public RenderTexture _texture;
    public Texture out_texture;
    public Material _material;
    GameObject _Camera;
    public float _w;
    public float _h;
    public float _x;
    public float _y;

    public CameraBack()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {

    }

    void OnGUI()
    {
        // OnGUI runs for several events per frame, and Graphics.DrawTexture is meant only for the
        // Repaint event.
        if (Event.current.type == EventType.Repaint)
        {
                Graphics.DrawTexture(new Rect(_x, _y, _w, _h), _texture, _material);
                Graphics.DrawTexture(new Rect(_x, _y, _w, _h), out_texture);
        }
    }
}
