// Stand-in for the JSONObject library (global class JSONObject): parses and prints JSON for real,
// with the members the game calls. An object keeps its members in order: keys[i] names list[i].
using System;
using System.Collections.Generic;
using System.Text;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();
    public string str;
    public bool b;

    // Numbers keep whether they are whole (printed without ".0") or not.
    bool useInt, single;
    long i;
    double d;

    public float n
    {
        get { return useInt ? (float)i : (float)d; }
    }

    public float f
    {
        get { return n; }
    }

    public JSONObject() { }

    public JSONObject(Type t)
    {
        type = t;
    }

    public JSONObject(string text) : this(text, -2, false, false) { }

    // maxDepth, storeExcessLevels and strict are accepted as the callers pass them (-2: no depth
    // limit); the whole text is always read, and malformed text throws FormatException.
    public JSONObject(string text, int maxDepth, bool storeExcessLevels, bool strict)
    {
        if (!string.IsNullOrWhiteSpace(text))
            Set(JsonText.Parse(text));
    }

    JSONObject(object value)
    {
        Set(value);
    }

    void Set(object value)
    {
        if (value == null)
            type = Type.NULL;
        else if (value is string s) { type = Type.STRING; str = s; }
        else if (value is bool bv) { type = Type.BOOL; b = bv; }
        else if (value is long l) { type = Type.NUMBER; useInt = true; i = l; }
        else if (value is double dv) { type = Type.NUMBER; d = dv; }
        else if (value is List<object> arr)
        {
            type = Type.ARRAY;
            foreach (object e in arr)
                list.Add(new JSONObject(e));
        }
        else
        {
            type = Type.OBJECT;
            foreach (KeyValuePair<string, object> kv in (OrderedDictionary<string, object>)value)
            {
                keys.Add(kv.Key);
                list.Add(new JSONObject(kv.Value));
            }
        }
    }

    static JSONObject Whole(long value)
    {
        JSONObject o = new JSONObject(Type.NUMBER);
        o.useInt = true;
        o.i = value;
        return o;
    }

    static JSONObject Text(string value)
    {
        if (value == null)
            return new JSONObject(Type.NULL);
        JSONObject o = new JSONObject(Type.STRING);
        o.str = value;
        return o;
    }

    public int Count
    {
        get { return list.Count; }
    }

    public JSONObject this[int index]
    {
        get { return index >= 0 && index < list.Count ? list[index] : null; }
    }

    // Adding an element makes a null value an array.
    public void Add(JSONObject obj)
    {
        if (type == Type.NULL)
            type = Type.ARRAY;
        list.Add(obj ?? new JSONObject(Type.NULL));
    }

    public void Add(int value) { Add(Whole(value)); }
    public void Add(string value) { Add(Text(value)); }

    // Adding a field makes a null value (or an array, its elements keyed by index) an object.
    public void AddField(string name, JSONObject obj)
    {
        if (type != Type.OBJECT)
        {
            keys.Clear();
            for (int k = 0; k < list.Count; k++)
                keys.Add(k.ToString());
            type = Type.OBJECT;
        }
        keys.Add(name);
        list.Add(obj ?? new JSONObject(Type.NULL));
    }

    public void AddField(string name, int value) { AddField(name, Whole(value)); }
    public void AddField(string name, string value) { AddField(name, Text(value)); }

    public void AddField(string name, float value)
    {
        JSONObject o = new JSONObject(Type.NUMBER);
        o.single = true;
        o.d = value;
        AddField(name, o);
    }

    public bool HasField(string name)
    {
        return type == Type.OBJECT && keys.IndexOf(name) >= 0;
    }

    public JSONObject GetField(string name)
    {
        if (type != Type.OBJECT)
            return null;
        int k = keys.IndexOf(name);
        return k >= 0 ? list[k] : null;
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        Write(sb);
        return sb.ToString();
    }

    void Write(StringBuilder sb)
    {
        switch (type)
        {
            case Type.STRING:
                JsonText.Quote(sb, str ?? "");
                break;
            case Type.NUMBER:
                sb.Append(useInt ? i.ToString(System.Globalization.CultureInfo.InvariantCulture) : single ? JsonText.Number((float)d) : JsonText.Number(d));
                break;
            case Type.BOOL:
                sb.Append(b ? "true" : "false");
                break;
            case Type.ARRAY:
                sb.Append('[');
                for (int k = 0; k < list.Count; k++)
                {
                    if (k > 0) sb.Append(',');
                    list[k].Write(sb);
                }
                sb.Append(']');
                break;
            case Type.OBJECT:
                sb.Append('{');
                for (int k = 0; k < list.Count; k++)
                {
                    if (k > 0) sb.Append(',');
                    JsonText.Quote(sb, keys[k]);
                    sb.Append(':');
                    list[k].Write(sb);
                }
                sb.Append('}');
                break;
            default:
                sb.Append("null");
                break;
        }
    }

    // `if (obj)` tests that the reference is set.
    public static implicit operator bool(JSONObject o)
    {
        return (object)o != null;
    }
}
