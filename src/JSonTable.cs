/*
 * Turns a JSON array into a list of typed records. Both entry points build a JSONObject from text,
 * the Resources one loading a TextAsset first, and pass it to ParseJson. ParseJson creates one T
 * per array element and copies each JSON member into the public field of the same name. It picks
 * the conversion from the JSON value's kind and, for numbers, from the field's declared type. No
 * state is kept between calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;

public class JSonTable
{
    public JSonTable()
    {

    }

    /// <summary>
    /// The path is resolved inside a Resources folder and is given without a file extension, as
    /// Resources.Load requires.
    /// </summary>
    public static List<T> ReadFromJSonFile<T>(string path) where T : new()  //tablename
    {
        TextAsset ta = Resources.Load<TextAsset>(path);
        JSONObject jsonObj = new JSONObject(ta.text, -2, false, false);

        return ParseJson<T>(jsonObj);
    }

    public static List<T> ReadFromString<T>(string content) where T : new()
    {
        JSONObject jsonObj = new JSONObject(content, -2, false, false);

        return ParseJson<T>(jsonObj);
    }

	/// <summary>
	/// Expects jsonObj to be an array whose elements are objects. Field names must match JSON
	/// member names exactly.
	/// </summary>
	public static List<T> ParseJson<T>(JSONObject jsonObj) where T : new()
    {
        Type t = typeof(T);
        // The field list is read once and reused for every entry.
        FieldInfo[] infos = t.GetFields();
         
        List<T> mList = new List<T>();

        for (int i = 0; i < jsonObj.list.Count; ++i)
        {
            JSONObject obj = jsonObj.list[i];
            T dataItem = new T();
            foreach (FieldInfo info in infos)
            {
                // A member with no matching field is ignored. A field with no matching member
                // keeps the value T's constructor gave it.
                if (obj.HasField(info.Name))
                {
                    switch (obj.GetField(info.Name).type)
                    {
                        // A null value only logs, and the field keeps its default.
                        case JSONObject.Type.NULL:
                            Debug.Log("The  value is NULL! ----[JSONTable]");
                            break;
                        case JSONObject.Type.STRING:
                            {
                                // Any conversion or assignment error is logged here and that field
                                // is skipped. The record is still added to the result.
                                try
                                {
                                    string fieldValue = obj.GetField(info.Name).str;
                                    // Text such as "[1,2,3]" becomes "1,2,3", then ["1","2","3"],
                                    // then a List<int> of 1, 2, 3. int.Parse accepts surrounding
                                    // spaces, so "[1, 2]" also works. "[]" gives an empty list.
                                    if (fieldValue.StartsWith("[") && fieldValue.EndsWith("]"))
                                    {
                                        //处理int数组传值,如[1,2,3]  低版本的Mono是不支持dynamic 和Attribute
                                        fieldValue = fieldValue.Substring(1, fieldValue.Length - 2);

                                        string[] items = fieldValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                        List<int> ints = new List<int>();
                                        foreach (string item in items)
                                        {
                                            ints.Add(int.Parse(item));
                                        }

                                        info.SetValue(dataItem, ints);
                                    }
                                    else
                                    {
                                        // Any other text is assigned unchanged, so the field must
                                        // be a string.
                                        info.SetValue(dataItem, fieldValue);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Debug.Log(e.Message);
                                }
                                break;
                            }
                        case JSONObject.Type.NUMBER:
                            {
                                // A bool field is set only for exactly 0 or 1, and any other
                                // number leaves it unchanged. Field types other than bool, int and
                                // float are ignored.
                                if (info.FieldType == typeof(bool))
                                {
                                    if (obj.GetField(info.Name).n == 0)
                                    {
                                        info.SetValue(dataItem, false);
                                    }
                                    if (obj.GetField(info.Name).n == 1)
                                    {
                                        info.SetValue(dataItem, true);
                                    }
                                }
                                else if (info.FieldType == typeof(int))
                                {
                                    // The cast truncates toward zero, so 2.7 is stored as 2.
                                    info.SetValue(dataItem, (int)obj.GetField(info.Name).n);
                                }
                                else if (info.FieldType == typeof(float))
                                {
                                    info.SetValue(dataItem, obj.GetField(info.Name).n);
                                }
                                break;
                            }
                        // Nested objects are not read, and the field keeps its default.
                        case JSONObject.Type.OBJECT:
                            {
                                break;
                            }
                        case JSONObject.Type.ARRAY:
                            {
                                // The list type comes from the first element, or else from the
                                // first string, number or bool element: strings give
                                // List<string>, numbers give List<int>, bools give List<bool>. An
                                // empty array leaves il null, and null is stored in the field.
                                IList il = null;
                                if (obj.GetField(info.Name).list.Count > 0)
                                {
                                    switch (obj.GetField(info.Name).list[0].type)
                                    {
                                        case JSONObject.Type.STRING:
                                            il = new List<string>();
                                            break;
                                        case JSONObject.Type.NUMBER:
                                            il = new List<int>();
                                            break;
                                        case JSONObject.Type.OBJECT:
                                            break;
                                        case JSONObject.Type.BOOL:
                                            il = new List<bool>();
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                foreach (JSONObject arrayObj in obj.GetField(info.Name).list)
                                {
                                    switch (arrayObj.type)
                                    {
                                        case JSONObject.Type.NULL:
                                            break;
                                        case JSONObject.Type.STRING:
                                            (il ?? (il = new List<string>())).Add(arrayObj.str);
                                            break;
                                        case JSONObject.Type.NUMBER:
                                            // Numbers in arrays are truncated to int, the same as
                                            // int fields.
                                            (il ?? (il = new List<int>())).Add((int)arrayObj.n);
                                            break;
                                        case JSONObject.Type.OBJECT:
                                            break;
                                        case JSONObject.Type.BOOL:
                                            (il ?? (il = new List<bool>())).Add(arrayObj.b);
                                            break;
                                        default:
                                            break;
                                    }

                                }
                                // The field's declared type must accept the list built above, or
                                // SetValue throws.
                                info.SetValue(dataItem, il);

                                break;
                            }
                        // A JSON true or false is assigned directly and suits a bool field.
                        case JSONObject.Type.BOOL:
                            {
                                info.SetValue(dataItem, obj.GetField(info.Name).b);
                                break;
                            }
                        default:
                            break;
                    }
                }
            }

            // Every array element yields a record, even one with no matching fields. The result
            // therefore has as many items as the array.
            mList.Add(dataItem);
        }

        return mList;
    }
}
