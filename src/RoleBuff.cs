/*
 * Serializable pair of a role buff type and its numeric value.
 */
using UnityEngine;
using System;

[Serializable]
public class RoleBuff
{
    public RoleBuffType type;
    public float value;

    public RoleBuff(RoleBuffType type, float value)
    {
        this.type = type;
        this.value = value;
    }
}
