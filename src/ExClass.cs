/*
 * Static extension helpers for GameObject, Transform, arrays, lists and strings.
 * sGameObjectProperty maps objects to named Mars values: ClearProperty and DestroyAndClearProperty
 * remove an object's entry, and FindProperty checks for one. SetPropertyInt and GetPropertyInt do
 * not use that map; they store and read the integer in the object's name. The remaining methods
 * stand alone: hierarchy search, element-by-element array comparison, transform copying, child
 * creation and parsing bracketed integer lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using ConchScript;

public static class ExClass
{
    /// <summary>
    /// The map is static, so an object's entry remains after the object is destroyed unless
    /// ClearProperty or DestroyAndClearProperty removes it.
    /// </summary>
    public static Dictionary<GameObject, Dictionary<string, Mars>> sGameObjectProperty = new Dictionary<GameObject, Dictionary<string, Mars>>();

    public static void ClearProperty(this GameObject g)
    {
        if (sGameObjectProperty.ContainsKey(g))
        {
            sGameObjectProperty.Remove(g);
        }
    }

    public static void DestroyAndClearProperty(this GameObject g)
    {
        if (sGameObjectProperty.ContainsKey(g))
        {
            sGameObjectProperty.Remove(g);
        }
        // The entry is removed before Destroy, which Unity carries out at the end of the current
        // frame.
        GameObject.Destroy(g);
    }


    public static void SetPropertyInt(this GameObject g, string name, int v)
    {
        // The name argument is ignored and the object's name is overwritten with the value, so
        // every property name shares one slot; GetPropertyInt parses it back.
        g.name = v.ToString();
    }

    public static bool FindProperty(this GameObject g, string name)
    {
        List<GameObject> test = new List<GameObject>(sGameObjectProperty.Keys);

        if (!sGameObjectProperty.ContainsKey(g))
        {
            return false;
        }
        if (!sGameObjectProperty[g].ContainsKey(name))
        {
            return false;
        }

        return true;
    }

    public static int GetPropertyInt(this GameObject g, string name)
    {
        // int.Parse throws FormatException when the name is not an integer, for example on an
        // object never passed to SetPropertyInt.
        return int.Parse(g.name);
    }

    public static Vector3 Size(this GameObject g)
    {
        // A UIWidget's width and height take priority over renderer bounds; with neither
        // component, the size is zero.
        UIWidget widget = g.GetComponent<UIWidget>();
        if (widget)
        {
            return new Vector3(widget.width, widget.height, 0);
        }
        Renderer r = g.GetComponent<Renderer>();
        if (r)
        {
            return r.bounds.size;
        }

        return Vector3.zero;
    }

    public static Transform FindDescendant(this Transform trans, string name)
    {
        // Searches depth-first: each child is compared, then its whole subtree is searched before
        // the next sibling. The starting transform itself is never compared.
        foreach (Transform t in trans)
        {
            if (t.name.Equals(name))
            {
                return t;
            }

            Transform ret = t.FindDescendant(name);
            if (ret)
            {
                return ret;
            }
        }

        return null;
    }

    public static bool IsEqual(this byte[] b1, byte[] b2)
    {
        // If either array is null this throws NullReferenceException; lengths are compared before
        // any element.
        if (b1.Length != b2.Length) { return false; }
        for (int i = 0; i < b1.Length; ++i)
        {
            if (b1[i] != b2[i]) { return false; }
        }
        return true;
    }

    public static bool IsEqual(this char[] b1, char[] b2)
    {
        if (b1.Length != b2.Length) { return false; }
        for (int i = 0; i < b1.Length; ++i)
        {
            if (b1[i] != b2[i]) { return false; }
        }
        return true;
    }

    public static bool IsEqual(this short[] b1, short[] b2)
    {
        if (b1.Length != b2.Length) { return false; }
        for (int i = 0; i < b1.Length; ++i)
        {
            if (b1[i] != b2[i]) { return false; }
        }
        return true;
    }

    public static bool IsEqual(this ushort[] b1, ushort[] b2)
    {
        if (b1.Length != b2.Length) { return false; }
        for (int i = 0; i < b1.Length; ++i)
        {
            if (b1[i] != b2[i]) { return false; }
        }
        return true;
    }

    public static bool IsEqual(this Transform t1, Transform t2)
    {
        // Compares local position and rotation only, ignoring scale; Equals on Vector3 and
        // Quaternion is an exact component comparison, not the approximate one used by ==.
        return t1.localPosition.Equals(t2.localPosition) && t1.localRotation.Equals(t2.localRotation);
    }

    public static T GetLast<T>(this List<T> list)
    {
        // An empty list throws ArgumentOutOfRangeException here, and GetFirst does too.
        return list[list.Count - 1];
    }

    public static T GetFirst<T>(this List<T> list)
    {
        return list[0];
    }

    public static void Assign(this Transform t1, Transform t2, bool containsScale = true)
    {
        t1.localPosition = t2.localPosition;
        t1.localRotation = t2.localRotation;
        if (containsScale)
        {
            t1.localScale = t2.localScale;
        }
    }

    /// <summary>
    /// Unlike FindDescendant, this also checks t itself and returns null when the start is null.
    /// </summary>
    public static Transform GetDescendant(this Transform t, string name)
    {
        if (t == null)
        {
            return null;
        }

        if (t.name == name)
        {
            return t;
        }

        for (int i = 0; i < t.childCount; ++i)
        {
            Transform ret = GetDescendant(t.GetChild(i), name);
            if (ret != null)
            {
                return ret;
            }
        }

        return null;
    }

    public static bool IsDescendant(this Transform t1, Transform t2)
    {
        if (t1 == t2)
        {
            return true;
        }

        // Walks up from t1 and returns true when any ancestor equals t2; for example, if t1 is a
        // grandchild of t2, the second step matches.
        for (Transform parent = t1; parent.parent != null; parent = parent.parent)
        {
            if (parent.parent == t2)
            {
                return true;
            }
        }

        return t1 == t2;
    }

    public static Stream ToStream(this byte[] bytes)
    {
        return new MemoryStream(bytes);
    }

    public static byte[] ToBytes(this string s)
    {
        // Encoding.Default is the runtime's default encoding rather than a fixed one such as
        // UTF-8, so the bytes can differ between platforms.
        return System.Text.Encoding.Default.GetBytes(s);
    }

    public static GameObject AddChild(this GameObject g, string name, params System.Type[] components)
    {
        GameObject child = new GameObject(name, components);
        // Assigning parent keeps the world position, so the local position, rotation and scale are
        // reset afterwards to place the child exactly on its parent.
        child.transform.parent = g.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localRotation = Quaternion.identity;
        child.transform.localScale = new Vector3(1, 1, 1);

        return child;
    }

    public static GameObject AddChild(this GameObject g, GameObject child)
    {
        child.transform.parent = g.transform;
        // Only the local position is reset; rotation and scale keep whatever values reparenting
        // left.
        child.transform.localPosition = Vector3.zero;

        return child;
    }

    public static void SetTransform(this GameObject g, Transform t)
    {
        g.transform.localPosition = t.localPosition;
        g.transform.localRotation = t.localRotation;
        g.transform.localScale = t.localScale;
    }

    public static T AddOrGetComponent<T>(this GameObject g) where T : Component
    {
        T ret = g.GetComponent<T>();
        if (ret == null)
        {
            ret = g.AddComponent<T>();
        }

        return ret;
    }

    public static void RotateAroundParent(this Transform trans, Vector3 point, Vector3 axis, float angle)
    {
        // point is an offset from the parent's world position, and the rotation pivots around that
        // sum; a transform without a parent throws here.
        trans.RotateAround(trans.parent.position + point, axis, angle);
    }

    public static void SetToDefault(this Transform trans)
    {
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = new Vector3(1, 1, 1);
    }

    public static List<int> ToIntList(this string list)
    {
        // Only bracketed input is accepted. "[1,,2]" yields 1 and 2 because empty pieces are
        // dropped, and "[]" yields an empty list. A piece that is not a number makes int.Parse
        // throw. Unbracketed input logs an error and returns null.
        if (list.StartsWith("[") && list.EndsWith("]"))
        {
            List<int> ret = new List<int>();
            var sub = list.Substring(1, list.Length - 2);
            string[] strList = sub.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < strList.Length; ++i)
            {
                ret.Add(int.Parse(strList[i]));
            }

            return ret;
        }
        else
        {
            Debug.LogError("ToIntList Error");
            return null;
        }
    }
}
