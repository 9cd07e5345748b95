// Stand-in for the Unity engine: Rect, Bounds, Ray, LayerMask, Matrix4x4.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plain value types for rectangles, boxes, rays, layer masks and transform matrices; Bounds
    /// keeps half the size as extents, and TRS puts the rotated, scaled axes into the matrix
    /// columns.
    /// </summary>
    [Serializable]
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public float xMin => x;
        public float yMin => y;
        public float xMax => x + width;
        public float yMax => y + height;

        public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
        public static bool operator !=(Rect a, Rect b) => !(a == b);
        public override bool Equals(object o) => o is Rect r && r == this;
        public override int GetHashCode() => HashCode.Combine(x, y, width, height);

        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
    }

    [Serializable]
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
    }

    public struct Ray
    {
        Vector3 m_Direction;

        /// <summary>
        /// Unlike Unity, where origin and direction both have setters and direction is normalised
        /// on set, this Ray cannot be changed once built; direction is normalised only here, in the
        /// constructor.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_Direction = direction.normalized; }

        public Vector3 origin { get; }
        public Vector3 direction => m_Direction;
    }

    [Serializable]
    public struct LayerMask
    {
        int m_Mask;

        public int value { get => m_Mask; set => m_Mask = value; }

        public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };

        // Unity's built-in layers; the project's own layer names (its settings are not here)
        // get the next free slot from 8 on first use, so each name keeps one number.
        static readonly List<string> layers = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null
        };

        /// <summary>
        /// Unity returns -1 for a name missing from the project's layer settings; here such a name
        /// is appended, so -1 comes only for null or empty names, or once 32 names are held.
        /// </summary>
        public static int NameToLayer(string name)
        {
            if (string.IsNullOrEmpty(name)) return -1;
            lock (layers)
            {
                int i = layers.IndexOf(name);
                if (i >= 0) return i;
                if (layers.Count >= 32) return -1;
                layers.Add(name);
                return layers.Count - 1;
            }
        }
    }

    [Serializable]
    public struct Matrix4x4
    {
        public float m00, m10, m20, m01, m11, m21, m02, m12, m22, m03, m13, m23, m33;

        public static Matrix4x4 identity => new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f };

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 x = q * new Vector3(s.x, 0f, 0f), y = q * new Vector3(0f, s.y, 0f), z = q * new Vector3(0f, 0f, s.z);
            return new Matrix4x4
            {
                m00 = x.x, m10 = x.y, m20 = x.z,
                m01 = y.x, m11 = y.y, m21 = y.z,
                m02 = z.x, m12 = z.y, m22 = z.z,
                m03 = pos.x, m13 = pos.y, m23 = pos.z, m33 = 1f
            };
        }

    }
}
