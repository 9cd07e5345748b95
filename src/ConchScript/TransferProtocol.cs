/*
 * Converts between JSON messages and a compact binary form, using a schema loaded from the Unity
 * resource "route". The schema lists command names, and each name's array position is its command
 * id. For each command it has request and response field tables that give every field a numeric id
 * (_value), a kind (_type: 0 int, 1 object, 2 string, 3 float, 4 double, 5 array) and a _repeat
 * flag. SetRequestRoute or SetResponseRoute must put a table into _current_route before Encode or
 * Decode. Nested objects look up their keys in that same table.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System;
using ConchScript;
using SimpleJSON;
using UnityEngine;

namespace ConchScript
{

internal class TransferProtocol
{
    String[] cmds;
    public Dictionary<string, int> cmdTables;
    private JSONObject json_request;
    private JSONObject json_reponse;

    private JSONObject _current_route;
    private int decode_offset;
    private static TransferProtocol _instance = null;
    /// <summary>
    /// Created lazily on first access. The constructor is public, so other instances with their own
    /// route and decode offset can also exist.
    /// </summary>
    public static TransferProtocol Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TransferProtocol();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The route asset must exist. Each cmd entry gets its array index as its id in cmdTables, and
    /// a repeated name makes Dictionary.Add throw ArgumentException.
    /// </summary>
    public TransferProtocol()
    {
        cmdTables = new Dictionary<string, int>();

        TextAsset text = Resources.Load<TextAsset>("route");
        JSONObject json = new JSONObject(text.text);
        JSONObject json_cmd = json.GetField("cmd");
        if (json_cmd.type == JSONObject.Type.ARRAY)
        {
            this.cmds = new string[json_cmd.list.Count];
            for (int i = 0; i < this.cmds.Length; i++)
            {
                this.cmds[i] = json_cmd[i].str;
                this.cmdTables.Add(this.cmds[i], i);
            }
        }
        this.json_request = json.GetField("request");
        this.json_reponse = json.GetField("response");
    }

    /// <summary>
    /// Selects the request table for the command at index route. Returns false for an out-of-range
    /// index or when JSONObject's bool conversion rejects the section or the command's table. It
    /// shares _current_route with SetResponseRoute, so the later call wins.
    /// </summary>
    public bool SetRequestRoute(int route)
    {
        if (route >= 0 && route < this.cmds.Length && this.json_request)
        {
            this._current_route = this.json_request.GetField(this.cmds[route]);
            if (this._current_route)
            {
                return true;
            }
        }
        return false;
    }

    public bool SetResponseRoute(int route)
    {
        if (route >= 0 && route < this.cmds.Length && this.json_reponse)
        {
            this._current_route = this.json_reponse.GetField(this.cmds[route]);
            if (this._current_route)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes a little-endian base-128 integer whose first byte carries only bit_left payload bits.
    /// That byte's upper bits come from flag: its 0x80 is kept only when more bytes follow, and its
    /// bits 5-6 mark the element kind inside arrays. With bit_left 7 and flag 0x80, 300 gives 0xAC
    /// 0x02 (44 plus the continuation bit, then 2). With bit_left 5 and flag 0xc0, a count of 3
    /// gives the single byte 0x43.
    /// </summary>
    private void doEncodeInt(ArrayList bytes, int value, int bit_left, int flag)
    {
        int mask = (1 << bit_left) - 1;
        int tmp = (int)(value & mask);
        // A logical shift turns negatives into large positives, so -1 with bit_left 7 takes five
        // bytes: 0xFF 0xFF 0xFF 0xFF 0x0F.
        value = (int)((uint)value >> bit_left);
        if (value > 0)
        {
            tmp |= flag;
        }
        else
        {
            // On the last byte the continuation bit is dropped but the kind bits stay, so flag
            // 0xa0 leaves 0x20, the string kind.
            tmp |= flag & 0x7f;
        }
        bytes.Add((byte)tmp);

        while (value > 0)
        {
            tmp = value & 0x7f;
            value >>= 7;
            if (value > 0)
            {
                tmp |= 0x80;
            }
            bytes.Add((byte)tmp);
        }
    }

    /// <summary>
    /// Writes the key count, then for each key the field id from _current_route and the value
    /// encoded with that field's _type and _repeat. Type 0 means a top-level object with a 7-bit
    /// count. Any other type means an array element, whose first byte has bits 5-6 set to 10.
    /// </summary>
    private void doEncodeObject(ArrayList bytes, JSONObject obj, int type)
    {
        List<string> keys = obj.keys;
        if (type == 0)
            this.doEncodeInt(bytes, keys.Count, 7, 0x80);
        else
            this.doEncodeInt(bytes, keys.Count, 5, 0xc0);
        for (int i = 0; i < keys.Count; i++)
        {
            this.doEncodeInt(bytes, (int)this._current_route.GetField(keys[i]).GetField("_value").n, 7, 0x80);
            this.doEncode(bytes, obj.GetField(keys[i]), (int)this._current_route.GetField(keys[i]).GetField("_type").n, this._current_route.GetField(keys[i]).GetField("_repeat").b);
        }
    }

    /// <summary>
    /// The bytes from ToBytes are converted from Encoding.Default to UTF-8. The length prefix
    /// counts those UTF-8 bytes, not characters. Inside arrays the prefix's first byte carries kind
    /// 1 through 0xa0.
    /// </summary>
    private void doEncodeString(ArrayList bytes, string str, int type)
    {
        byte[] buff = Encoding.Convert(Encoding.Default, Encoding.UTF8, str.ToBytes());
        if (type == 0)
            this.doEncodeInt(bytes, buff.Length, 7, 0x80);
        else
            this.doEncodeInt(bytes, buff.Length, 5, 0xa0);
        for (int i = 0; i < buff.Length; i++)
        {
            bytes.Add(buff[i]);
        }
    }

    /// <summary>
    /// Writes the raw 4 bytes from BitConverter in machine byte order, with no prefix;
    /// doDecodeFloat reads them back the same way.
    /// </summary>
    private void doEncodeFloat(ArrayList bytes, float number)
    {
        byte[] buff = System.BitConverter.GetBytes(number);
        for (int i = 0; i < buff.Length; i++)
        {
            bytes.Add(buff[i]);
        }
    }

    private void doEncodeDouble(ArrayList bytes, double number)
    {
        byte[] buff = System.BitConverter.GetBytes(number);
        for (int i = 0; i < buff.Length; i++)
        {
            bytes.Add(buff[i]);
        }
    }

    /// <summary>
    /// Writes the element count, then each element tagged by its own JSON kind rather than a schema
    /// type. Numbers are cast to int, so 2.7 is written as 2, and their first byte has kind bits
    /// 00.
    /// </summary>
    private void doEncodeArray(ArrayList bytes, JSONObject arr, int type)
    {
        if (type == 0)
            this.doEncodeInt(bytes, arr.list.Count, 7, (int)0x80);
        else
            this.doEncodeInt(bytes, arr.list.Count, 5, (int)0xe0);
        for (int i = 0; i < arr.list.Count; i++)
        {
            switch (arr[i].type)
            {
                case JSONObject.Type.NUMBER:
                    this.doEncodeInt(bytes, (int)arr[i].n, 5, 0x80);
                    break;
                case JSONObject.Type.STRING:
                    this.doEncodeString(bytes, arr[i].str, 1);
                    break;
                case JSONObject.Type.OBJECT:
                    this.doEncodeObject(bytes, arr[i], 1);
                    break;
                case JSONObject.Type.ARRAY:
                    this.doEncodeArray(bytes, arr[i], 1);
                    break;
            }
        }
    }

    /// <summary>
    /// Dispatches on the schema _type. With repeat it first writes msg's element count, then
    /// encodes each element with that same type.
    /// </summary>
    private void doEncode(ArrayList bytes, JSONObject msg, int type, bool repeat)
    {
        if (repeat)
        {
            this.doEncodeInt(bytes, msg.list.Count, 7, 0x80);
            for (int i = 0; i < msg.list.Count; i++)
            {
                switch (type)
                {
                    case 0:
                        doEncodeInt(bytes, (int)msg[i].n, 7, 0x80);
                        break;
                    case 1:
                        doEncodeObject(bytes, msg[i], 0);
                        break;
                    case 2:
                        doEncodeString(bytes, msg[i].str, 0);
                        break;
                    case 3:
                        doEncodeFloat(bytes, msg[i].f);
                        break;
                    case 4:
                        doEncodeDouble(bytes, msg[i].n);
                        break;
                }
            }
        }
        else
        {
            switch (type)
            {
                case 0:
                    doEncodeInt(bytes, (int)msg.n, 7, 0x80);
                    break;
                case 1:
                    doEncodeObject(bytes, msg, 0);
                    break;
                case 2:
                    doEncodeString(bytes, msg.str, 0);
                    break;
                case 3:
                    doEncodeFloat(bytes, msg.f);
                    break;
                case 4:
                    doEncodeDouble(bytes, msg.n);
                    break;
                case 5:
                    doEncodeArray(bytes, msg, 0);
                    break;
            }
        }
    }

    /// <summary>
    /// A null message becomes an empty JSON array. The top-level _type and _repeat come from the
    /// route that was selected earlier.
    /// </summary>
    public byte[] Encode(JSONObject msg)
    {
        ArrayList bytes = new ArrayList();
        if (msg == null)
        {
            msg = new JSONObject("[]");
        }
        doEncode(bytes, msg, (int)this._current_route.GetField("_type").n, this._current_route.GetField("_repeat").b);

        return (byte[])bytes.ToArray(typeof(byte));
    }

    /// <summary>
    /// A plain 7-bit integer with no kind bits, for example 5 gives the single byte 0x05.
    /// </summary>
    public byte[] EncodeInt(int value)
    {
        ArrayList bytes = new ArrayList();
        doEncodeInt(bytes, value, 7, 0x80);
        return (byte[])bytes.ToArray(typeof(byte));
    }

    /// <summary>
    /// Returns the command's index in the route's cmd list, or -1 for null or an unknown name.
    /// </summary>
    public int EncodeCmd(string cmd)
    {
        if (cmd != null)
        {
            if (this.cmdTables.ContainsKey(cmd))
            {
                return this.cmdTables[cmd];
            }
            else
            {
                return -1;
            }
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Reverses doEncodeInt. The first byte adds only its low bit_left bits, so kind bits 5-6 are
    /// skipped. Each following byte adds 7 bits at the next shift for as long as the previous byte
    /// had 0x80. For example 0xAC 0x02 gives 44 + (2 &lt;&lt; 7) = 300.
    /// </summary>
    private int doDecodeInt(byte[] bytes, int bit_left)
    {
        int first = (int)bytes[this.decode_offset++];
        int value = first & ((1 << bit_left) - 1);
        int offset = bit_left;
        while ((first & 0x80) > 0)
        {
            first = (int)bytes[this.decode_offset++];
            value += ((first & 0x7f) << (offset & 0x1f));
            offset += 7;
            // Stops at the end of the buffer instead of reading past it. The first byte is read
            // without this check, so decoding at the very end throws IndexOutOfRangeException.
            if (this.decode_offset >= bytes.Length)
            {
                break;
            }
        }
        return value;
    }

    /// <summary>
    /// Scans the current table in key order for the field object whose _value equals id. The first
    /// match wins, and an unknown id gives an empty string.
    /// </summary>
    private string getKeyById(int id)
    {
        List<string> keys = this._current_route.keys;
        for (int i = 0; i < keys.Count; i++)
        {
            JSONObject field = this._current_route.GetField(keys[i]);
            if (field.type == JSONObject.Type.OBJECT)
            {
                if ((int)field.GetField("_value").n == id)
                {
                    return keys[i];
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Mirrors doEncodeObject: reads the count, then id and value pairs, mapping each id back to
    /// its key through the current table.
    /// </summary>
    private SimpleJSON.JSONNode doDecodeObject(byte[] bytes, int type)
    {
        int elementNum = 0;
        if (type == 0)
            elementNum = this.doDecodeInt(bytes, 7);
        else
            elementNum = this.doDecodeInt(bytes, 5);
        
        SimpleJSON.JSONNode decoded_objs = new SimpleJSON.JSONClass();
        for (int i = 0; i < elementNum; i++)
        {
            int value = this.doDecodeInt(bytes, 7);
            string key = this.getKeyById(value);
            SimpleJSON.JSONNode decodedresult = this.doDecode(bytes, (int)(this._current_route.GetField(key).GetField("_type").n), this._current_route.GetField(key).GetField("_repeat").b);
            decoded_objs[key] = decodedresult;
        }
        return decoded_objs;
    }

    private string doDecodeString(byte[] bytes, int type)
    {
        int strlen = 0;
        if (type == 0)
            strlen = this.doDecodeInt(bytes, 7);
        else
            strlen = this.doDecodeInt(bytes, 5);
        
        // Reads strlen bytes from the current offset as UTF-8 and then moves past them.
        string ret = System.Text.Encoding.UTF8.GetString(bytes, this.decode_offset, strlen);
        this.decode_offset += strlen;
        return ret;
    }

    private float doDecodeFloat(byte[] bytes)
    {
        float num = System.BitConverter.ToSingle(bytes, this.decode_offset);
        this.decode_offset += 4;
        return num;
    }

    private double doDecodeDouble(byte[] bytes)
    {
        double num = System.BitConverter.ToDouble(bytes, this.decode_offset);
        this.decode_offset += 8;
        return num;
    }

    private SimpleJSON.JSONArray doDecodeArray(byte[] bytes, int type)
    {
        int size = 0;
        if (type == 0)
            size = this.doDecodeInt(bytes, 7);
        else
            size = this.doDecodeInt(bytes, 5);

        SimpleJSON.JSONArray arr_decoded = new SimpleJSON.JSONArray();
        int array_type;
        for (int i = 0; i < size; i++)
        {
            // Peeks at the first byte without advancing, to read the kind from bits 5-6. The
            // element decoder then reads that same byte again with a 5-bit payload, so 0x43 means
            // an object with 3 fields.
            array_type = bytes[this.decode_offset];
            array_type = (array_type >> 5) & 0x3;
            switch (array_type)
            {
                case 0: // int
                    {
                        arr_decoded.Add(new SimpleJSON.JSONData(doDecodeInt(bytes, 5)));
                        break;
                    }
                case 1: // string
                    {
                        arr_decoded.Add(new SimpleJSON.JSONData(doDecodeString(bytes, 1)));
                        break;
                    }
                case 2: // object
                    {
                        arr_decoded.Add(doDecodeObject(bytes, 1));
                        break;
                    }
                case 3: // Json array
                    {
                        arr_decoded.Add(doDecodeArray(bytes, 1));
                        break;
                    }
            }
        }
        return arr_decoded;
    }

    private SimpleJSON.JSONNode doDecode(byte[] bytes, int type, bool repeat)
    {
        // An empty array is the result for an unknown non-repeat type. Repeat and type 5 fill an
        // array, and the other single kinds return directly.
        SimpleJSON.JSONNode decoded_data = new SimpleJSON.JSONArray();
        if (repeat)
        {
            int size = this.doDecodeInt(bytes, 7);
            for (int i = 0; i < size; i++)
            {
                switch (type)
                {
                    case 0:
                        {
                            decoded_data.Add(new SimpleJSON.JSONData(doDecodeInt(bytes, 7)));
                            break;
                        }
                    case 1:
                        {
                            decoded_data.Add(doDecodeObject(bytes, 0));
                            break;
                        }
                    case 2:
                        {
                            decoded_data.Add(new SimpleJSON.JSONData(doDecodeString(bytes, 0)));
                            break;
                        }
                    case 3:
                        {
                            decoded_data.Add(new SimpleJSON.JSONData(doDecodeFloat(bytes)));
                            break;
                        }
                    case 4:
                        {
                            decoded_data.Add(new SimpleJSON.JSONData(doDecodeDouble(bytes)));
                            break;
                        }
                    case 5:
                        {
                            decoded_data.Add(doDecodeArray(bytes, 0));
                            break;
                        }
                }
            }
        }
        else
        {
            switch (type)
            {
                case 0:
                    return new SimpleJSON.JSONData(doDecodeInt(bytes, 7));
                case 1:
                    return doDecodeObject(bytes, 0);
                case 2:
                    return new SimpleJSON.JSONData(doDecodeString(bytes, 0));
                case 3:
                    return new SimpleJSON.JSONData(doDecodeFloat(bytes));
                case 4:
                    return new SimpleJSON.JSONData(doDecodeDouble(bytes));
                case 5:
                    decoded_data = doDecodeArray(bytes, 0);
                    break;
            }
        }
        return decoded_data;
    }

    public SimpleJSON.JSONNode Decode(byte[] bytes)
    {
        // Always starts at offset 0 and uses the route's top-level type.
        this.decode_offset = 0;
        return this.doDecode(bytes, (int)this._current_route.GetField("_type").n, this._current_route.GetField("_repeat").b);
    }

    /// <summary>
    /// Reads one 7-bit integer at offset; DecodeOffset then gives the position right after it.
    /// </summary>
    public int DecodeInt(byte[] bytes, int offset)
    {
        this.decode_offset = offset;
        return this.doDecodeInt(bytes, 7);
    }

    /// <summary>
    /// Uses the same 7-bit scheme read from a stream with no length check; BinaryReader.ReadByte
    /// throws EndOfStreamException past the end.
    /// </summary>
    public int DecodeInt(BinaryReader reader)
    {
        int i = reader.ReadByte();
        int value = i & 0x7f;
        int bit_left = 7;
        while ((i & 0x80) > 0)
        {
            i = reader.ReadByte();
            value += ((i & 0x7f) << (bit_left & 0x1f));
            bit_left += 7;
        }
        return value;
    }

    public int DecodeOffset()
    {
        return this.decode_offset;
    }

    /// <summary>
    /// Maps an index to its command name, or returns an empty string when the index is out of
    /// range.
    /// </summary>
    public string DecodeCmd(int cmd)
    {
        if (cmd >= 0 && cmd < this.cmds.Length)
        {
            return this.cmds[cmd];
        }
        return string.Empty;
    }

}
}
