/*
 * Starts a coroutine in Start that yields for one frame and then ends without further work.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;

public class ScriptsFromFile : MonoBehaviour
{


    public TextAsset scriptFile;


    static readonly string DLL_URL = "file:///c:/hotUpdate.assetbundle";

    void Start()
    {
       StartCoroutine(loadDllScript());
    }

    IEnumerator loadDllScript()
    {
        yield return null;
    }
}
