// Stand-in for the Unity engine: immediate-mode GUI, Graphics and Gizmos. Nothing is drawn here.
namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0, MouseUp = 1, MouseDrag = 3, Repaint = 7, Layout = 8,
        mouseDown = 0, mouseUp = 1, mouseDrag = 3
    }

    public class Event
    {
        // no GUI input reaches the stand-in: the current event is a layout pass
        static readonly Event s_Current = new Event { type = EventType.Layout };

        public static Event current => s_Current;

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
    }

    public static class GUI
    {
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend = true) { }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
