// Stand-in for the Unity engine: Camera, with plain projections; and the Screen (a fixed 640x1136 portrait screen).
using System;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3 }

    /// <summary>
    /// Screen reports a constant 640 by 1136 in this stub, unlike Unity, where width and height
    /// follow the current window or display and change with resolution and orientation; every
    /// camera without a target texture projects against this fixed size.
    /// </summary>
    public static class Screen
    {
        // the size of the portrait phone screen the UI was laid out for
        public static int width => 640;
        public static int height => 1136;
    }

    public class Camera : Behaviour
    {
        public float depth { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }

        float? m_Aspect;
        public float aspect { get => m_Aspect ?? (pixelHeight > 0f ? pixelWidth / pixelHeight : 1f); set => m_Aspect = value; }

        float pixelWidth => (targetTexture != null ? targetTexture.width : Screen.width) * rect.width;
        float pixelHeight => (targetTexture != null ? targetTexture.height : Screen.height) * rect.height;
        float pixelX => (targetTexture != null ? targetTexture.width : Screen.width) * rect.x;
        float pixelY => (targetTexture != null ? targetTexture.height : Screen.height) * rect.y;

        // The first enabled camera tagged "MainCamera" among the active objects.
        public static Camera main
        {
            get
            {
                foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
                {
                    var c = (Camera)o;
                    if (c.enabled && c.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        // half extents of the view at distance 1 (perspective) or absolute (orthographic)
        Vector2 HalfExtent(float z)
        {
            float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtent(local.z);
            float nx = half.x != 0f ? local.x / half.x : 0f, ny = half.y != 0f ? local.y / half.y : 0f;
            return new Vector3(pixelX + (nx + 1f) * 0.5f * pixelWidth, pixelY + (ny + 1f) * 0.5f * pixelHeight, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float nx = (position.x - pixelX) / pixelWidth * 2f - 1f, ny = (position.y - pixelY) / pixelHeight * 2f - 1f;
            Vector2 half = HalfExtent(position.z);
            var local = new Vector3(nx * half.x, ny * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
    }
}
