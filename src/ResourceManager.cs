/*
 * Loads a resource by its project path ("Assets/Resources/Prefabs/Activity"): the part under
 * Resources, without extension, goes to Resources.Load.
 */
using UnityEngine;

public class ResourceManager
{
    private static ResourceManager sInstance = new ResourceManager();

    public static ResourceManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new ResourceManager();
            }
            return sInstance;
        }
    }

    public Object GetResource(string path)
    {
        const string root = "Assets/Resources/";
        if (path.StartsWith(root))
        {
            path = path.Substring(root.Length);
        }
        int dot = path.LastIndexOf('.');
        if (dot > path.LastIndexOf('/'))
        {
            path = path.Substring(0, dot);
        }
        return Resources.Load(path);
    }
}
