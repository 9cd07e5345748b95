// Stand-in for the game's variant of the SimpleJSON library (namespace SimpleJSON): JSON nodes with
// JSONObject-style members (n, f, b, str, list, type, HasField, GetField, AddField). Parses and prints
// JSON for real. A plain JSONNode is an object (TransferProtocol builds decoded objects that way),
// JSONClass is a parsed object, JSONArray an array, JSONData a string, number, bool or null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONNode
    {
        // The members of an object node, in order.
        internal OrderedDictionary<string, JSONNode> fields;

        public JSONNode()
        {
            fields = new OrderedDictionary<string, JSONNode>();
        }

        // The node's class: typeof(JSONArray) for an array.
        public System.Type type
        {
            get { return GetType(); }
        }

        public virtual int Count
        {
            get { return fields.Count; }
        }

        public JSONNode this[string key]
        {
            get { return GetField(key); }
            set { fields[key] = value; }
        }

        public bool HasField(string key)
        {
            return fields.ContainsKey(key);
        }

        // Null when the field is absent.
        public JSONNode GetField(string key)
        {
            JSONNode node;
            return fields.TryGetValue(key, out node) ? node : null;
        }

        public void AddField(string key, int value)
        {
            fields[key] = new JSONData(value);
        }

        public void AddField(string key, string value)
        {
            fields[key] = new JSONData(value);
        }

        // On an object node the element goes under its position as key; JSONArray appends.
        public virtual void Add(JSONNode item)
        {
            fields[fields.Count.ToString()] = item;
        }

        // The node as an array, or null when it is not one.
        public JSONArray list
        {
            get { return this as JSONArray; }
        }

        public JSONClass AsObject
        {
            get
            {
                if (this is JSONClass || GetType() != typeof(JSONNode))
                    return this as JSONClass;
                return new JSONClass(fields);
            }
        }

        public virtual int n
        {
            get { return 0; }
        }

        public int AsInt
        {
            get { return n; }
        }

        public virtual float f
        {
            get { return n; }
        }

        // A value's text; for an object or array, its JSON.
        public virtual string str
        {
            get { return ToString(); }
        }

        public static explicit operator string(JSONNode node)
        {
            return node == null ? null : node.str;
        }

        public static JSONNode Parse(string text)
        {
            return From(JsonText.Parse(text));
        }

        static JSONNode From(object value)
        {
            if (value is OrderedDictionary<string, object> obj)
            {
                JSONClass node = new JSONClass();
                foreach (KeyValuePair<string, object> kv in obj)
                    node.fields[kv.Key] = From(kv.Value);
                return node;
            }
            if (value is List<object> arr)
            {
                JSONArray node = new JSONArray();
                foreach (object e in arr)
                    node.Add(From(e));
                return node;
            }
            return new JSONData(value);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        internal virtual void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (KeyValuePair<string, JSONNode> kv in fields)
            {
                if (!first) sb.Append(',');
                first = false;
                JsonText.Quote(sb, kv.Key);
                sb.Append(':');
                if (kv.Value == null) sb.Append("null");
                else kv.Value.Write(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONClass : JSONNode
    {
        public JSONClass() { }

        internal JSONClass(OrderedDictionary<string, JSONNode> members)
        {
            fields = members;
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            return fields.GetEnumerator();
        }
    }

    public class JSONArray : JSONNode, IEnumerable<JSONNode>
    {
        List<JSONNode> items = new List<JSONNode>();

        public override int Count
        {
            get { return items.Count; }
        }

        public JSONNode this[int index]
        {
            get { return items[index]; }
        }

        public override void Add(JSONNode item)
        {
            items.Add(item);
        }

        public JSONNode[] ToArray()
        {
            return items.ToArray();
        }

        public IEnumerator<JSONNode> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int k = 0; k < items.Count; k++)
            {
                if (k > 0) sb.Append(',');
                if (items[k] == null) sb.Append("null");
                else items[k].Write(sb);
            }
            sb.Append(']');
        }
    }

    public class JSONData : JSONNode
    {
        // string, long (whole numbers), float, double, bool, or null.
        readonly object value;

        public JSONData(int v) { value = (long)v; }
        public JSONData(float v) { value = v; }
        public JSONData(double v) { value = v; }
        public JSONData(string v) { value = v; }

        internal JSONData(object v) { value = v; }

        public override int n
        {
            get
            {
                if (value is long l) return (int)l;
                if (value is float fv) return (int)fv;
                if (value is double dv) return (int)dv;
                if (value is bool bv) return bv ? 1 : 0;
                int parsed;
                int.TryParse(value as string, out parsed);
                return parsed;
            }
        }

        public override float f
        {
            get
            {
                if (value is long l) return l;
                if (value is float fv) return fv;
                if (value is double dv) return (float)dv;
                if (value is bool bv) return bv ? 1 : 0;
                float parsed;
                float.TryParse(value as string, System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.InvariantCulture, out parsed);
                return parsed;
            }
        }

        // A string as it is; a number or bool as printed; null for JSON null.
        public override string str
        {
            get
            {
                if (value == null || value is string) return (string)value;
                return ToString();
            }
        }

        internal override void Write(StringBuilder sb)
        {
            if (value == null) sb.Append("null");
            else if (value is string s) JsonText.Quote(sb, s);
            else if (value is bool bv) sb.Append(bv ? "true" : "false");
            else if (value is long l) sb.Append(l.ToString(System.Globalization.CultureInfo.InvariantCulture));
            else if (value is float fv) sb.Append(JsonText.Number(fv));
            else sb.Append(JsonText.Number((double)value));
        }
    }
}
