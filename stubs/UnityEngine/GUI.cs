// Stand-in for the Unity engine: immediate-mode GUI (the mouse events reach OnGUI), Graphics and Gizmos. Nothing is drawn here.
namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0, MouseUp = 1, MouseDrag = 3, Repaint = 7, Layout = 8,
        mouseDown = 0, mouseUp = 1, mouseDrag = 3
    }

    public class Event
    {
        // between the mouse events that Engine.GUIEvents hands to OnGUI, the current event is a layout pass
        static readonly Event s_Current = new Event { type = EventType.Layout };

        public static Event current => s_Current;

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
    }

    public static partial class Engine
    {
        // After LateUpdate, as Unity does: each mouse-down and -up of the frame reaches every OnGUI as the current
        // event, at the pointer in GUI space (y from the top).
        static void GUIEvents()
        {
            for (int b = 0; b < 3; b++)
            {
                if (Input.GetMouseButtonDown(b)) GUIEvent(EventType.MouseDown);
                if (Input.GetMouseButtonUp(b)) GUIEvent(EventType.MouseUp);
            }
        }

        static void GUIEvent(EventType type)
        {
            Event.current.type = type;
            Event.current.mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            Each("OnGUI");
            Event.current.type = EventType.Layout;
        }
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
