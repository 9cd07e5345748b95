/*
 * Creates boss effect objects from the Effect section of an ini reader, keeps them hidden under a
 * given parent and hands them out by key. Init must run before GetEffect or PlayHurtEffect,
 * because the map is created only there. Awake publishes the most recently awakened component as
 * Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossEffectMgr : MonoBehaviour
{
    public static BossEffectMgr Instance;
    private Dictionary<string, GameObject> mEffectMap;

    private void Awake()
    {
        Instance = this;
    }

    public GameObject GetEffect(string key)
    {
        if (mEffectMap.ContainsKey(key))
        {
            return mEffectMap[key];
        }

        return null;
    }

    /// <summary>
    /// Returns null when no resource exists at that path, so Init skips that entry instead of
    /// storing it.
    /// </summary>
    private GameObject CreateBossEffect( string name )
    {
        Object prefab = Resources.Load(name);

        if ( prefab != null )
        {
            return Instantiate(prefab) as GameObject;
        }

        return null;
    }

    public void Init( Transform parentTransform, IniReader ini )
    {
        mEffectMap = new Dictionary<string, GameObject>();
        uint sectionIndex;
        if (ini.FindSectionIndex("Effect", out sectionIndex))
        {
            uint itemCount = ini.GetSectionItemCount(sectionIndex);
            for (uint i = 0; i < itemCount; ++i)
            {
                string key = ini.GetSectionItemKey(sectionIndex, i);
                string prefabStr = ini.GetSectionItemValue(sectionIndex, i);
                GameObject go = CreateBossEffect(prefabStr);
                if ( go != null )
                {
                    go.transform.parent = parentTransform;
                    go.transform.SetToDefault();
                    go.SetActive(false);
                    // Add throws if the section yields the same key twice.
                    mEffectMap.Add(key, go);
                }
            }
        }
    }

    public void PlayHurtEffect()
    {
        // The Hurt object must carry a ParticleSystem; each call emits exactly one particle.
        if ( mEffectMap.ContainsKey("Hurt") )
        {
            mEffectMap["Hurt"].SetActive(true);
            mEffectMap["Hurt"].GetComponent<ParticleSystem>().Emit(1);
        }
    }
}
