/*
 * Holds one buff's type, duration, value and two item indices, readable through getters; the
 * duration and value getters are virtual so subclasses can override them.
 */
using UnityEngine;

public class Buff
{
    public BuffMask mask;
    public BuffType type;
    float effectiveTime;
    float value;
    int m_iItem ;
    int m_iSubIndex;
    public float cooldownTime = 90f;

    public Buff()
    {
    }

    public Buff(BuffType type, float effectiveTime, float value = 0, int iItem = 0, int iSubIndex = 0)
    {
        this.type = type;
        this.effectiveTime = effectiveTime;
        this.value = value;
        m_iItem = iItem;
        m_iSubIndex = iSubIndex;
    }

    public bool ContainsBuffType(BuffType t)
    {
        // True when the two flag sets share any bit, so passing zero always yields false.
        return (type & t) != 0;
    }

    public virtual float getEffectiveTime()
    {
        return effectiveTime;
    }

    public virtual float getValue()
    {
        return value;
    }

    public  int GetItemId()
    {
        return m_iItem;
    }

    public  int GetSubIndex()
    {
        return m_iSubIndex;
    }
}
