/*
 * Checks that the folder exists and the name is non-empty, logging and returning null otherwise,
 * then returns a new in-memory instance of the requested ScriptableObject type.
 */
using UnityEngine;

public class Scriptablity
{
    public static T Create<T>(string path,string name) where T : ScriptableObject
    {
        if (!new System.IO.DirectoryInfo(path).Exists)
        {
            Debug.Log( "can't create asset,path not found");
            return null;
        }
        if (string.IsNullOrEmpty(name))
        {
            Debug.Log("can't create asset, the name is empty");
            return null;
        }
        var assetPath = System.IO.Path.Combine(path, name + ".asset");

        T instance = ScriptableObject.CreateInstance<T>();
        return instance;
    }
}
