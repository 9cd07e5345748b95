/*
 * Turns a JSON array, read from a text asset under a Resources folder or from a given string, into
 * a list of T. Both readers parse the text into JsonData and pass it to ParseJson, which maps each
 * element with LitJson.
 */
using System;
using System.Collections.Generic;

using System.Reflection;

using UnityEngine;

public class LitJsonTable {

	// Use this for initialization
	public LitJsonTable () {
	
	}

	public static List<T> ReadFromJSonFile<T>(string path) where T : new()
	{
		TextAsset handel = Resources.Load<TextAsset>(path);
		var jsonData = LitJson.JsonMapper.ToObject(handel.text);
		return ParseJson<T>(jsonData);
	}

	public static List<T> ReadFromString<T>(string content) where T : new() 
	{
		var jsonData = LitJson.JsonMapper.ToObject(content);
		return ParseJson<T>(jsonData);
	}

	public static List<T> ParseJson<T>(LitJson.JsonData jsonObj) where T : new()
	{
		Type type = typeof(T);
		FieldInfo[] fields = type.GetFields();
		List<T> elements = new List<T>();
		// A root that is not an array gives an empty list, not an error.
		if (jsonObj.IsArray)
		{
			for (int i = 0; i != jsonObj.Count; ++i)
			{
				LitJson.JsonData e = jsonObj[i];
				// Each element is written back to JSON text so that ToObject<T> maps it as an
				// object of its own.
				LitJson.JsonReader reader = new LitJson.JsonReader(e.ToJson());
				T elementT = LitJson.JsonMapper.ToObject<T>(reader);
				elements.Add(elementT);
			}
		}
		return elements;
	}
}
