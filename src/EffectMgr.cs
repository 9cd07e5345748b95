/*
 * Keeps a scene-wide list of spawned effect objects, reached through Instance, which Awake sets.
 * Callers register effects with AddEffect. ClearEffect destroys every tracked effect,
 * SetEffectTime changes the lifetime on a named clone's DestroyEffect component, and IshaveEffect
 * destroys and untracks the first effect with a given name. Entries become null once Unity
 * destroys their objects; the name lookups prune them when the first entry is null and skip nulls
 * while searching.
 */
using UnityEngine;

public class EffectMgr : MonoBehaviour
{
    public static EffectMgr Instance;
    protected BetterList<GameObject> mEffects = new BetterList<GameObject>();

    public int effectCount = 0;

    public void AddEffect(GameObject go)
    {
        mEffects.Add(go);
    }

    public void ClearEffect()
    {
        for (int i = 0; i < mEffects.size; i++)
        {
            if (mEffects[i] != null)
            {
                // Destroying through the extension also removes the object's entry in ExClass's
                // property map.
                mEffects[i].DestroyAndClearProperty();
            }
        }
        mEffects.Clear();
    }

    // drops the effects that have destroyed themselves, keeping the live ones tracked
    void RemoveDestroyedEffects()
    {
        // Walks backwards so each RemoveAt shifts only entries that have already been checked.
        for (int j = mEffects.size - 1; j >= 0; j--)
        {
            if (mEffects[j] == null)
            {
                mEffects.RemoveAt(j);
            }
        }
    }

    void Awake()
    {
        Instance = this;
    }


    void Start()
    {
        effectCount = 0;
    }


    /// <summary>
    /// 设置特效存在时间
    /// </summary>
    /// <param name="effectName">Effect name.</param>
    /// <param name="time">Time.</param>
    public void SetEffectTime(string effectName,float time)
    {
        // Matches the name Unity gives instantiated copies, so Fire becomes Fire(Clone);
        // IshaveEffect does not add this suffix.
        effectName = effectName + "(Clone)";
        if (mEffects.size == 0)
        {
            return;
        }
        // Pruning runs only when the first entry is dead; nulls further along remain and the loop
        // skips them.
        if (mEffects[0] == null)
        {
            RemoveDestroyedEffects();
        }
        for (int i = 0; i < mEffects.size; i++)
        {
            if (!mEffects[i])
            {
                continue;
            }
            else
            {
                if (mEffects[i].gameObject.name == effectName)
                {
                    DestroyEffect des = mEffects[i].gameObject.GetComponent<DestroyEffect>();
                    if(des)
                    {
                        des.time = time;
                    }
                    // Stops at the first match, so only one effect with this name gets the new
                    // time.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 根据名字移除已存在的特效
    /// </summary>
    /// <param name="effectname">Effect name.</param>
    public void IshaveEffect(string effectname)
    {
        if (mEffects.size == 0)
        {
            return;
        }
        if (mEffects[0] == null)
        {
            RemoveDestroyedEffects();
        }
        for (int i = 0; i < mEffects.size; i++)
        {
            if (!mEffects[i])
            {
                continue;
            }
            else
            {
                if (mEffects[i].gameObject.name == effectname)
                {
                    Destroy(mEffects[i]);
                    // RemoveAt shifts later entries down, which does not matter here because the
                    // loop stops at once.
                    mEffects.RemoveAt(i);
                    break;
                }
            }
        }
    }
}
