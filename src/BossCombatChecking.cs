/*
 * Holds tuning values for boss check conditions, filled from the CheckCondition section of an ini
 * reader.
 */
using UnityEngine;
public class BossCombatChecking
{
    //B:
    public float distanceA2;
    public float coinCountA3;
    public bool isChangeUV;
    public float probabilityB2;
    public float probabilityB3;
    public float probabilityB4;

    //C:
    public float coolingTimeC;

    //D:
    public float coolingTimeD;

    /// <summary>
    /// Every key is read from the same section with the same third argument of 1.0; isChangeUV is
    /// not read here and keeps whatever value it already had.
    /// </summary>
    public void InitBossConfigChecking( IniReader ini )
    {
        string sessionStrA = "CheckCondition";
        //B
        distanceA2 = ini.ReadFloat(sessionStrA, "distanceA2", 1.0f);
        coinCountA3 = ini.ReadFloat(sessionStrA, "coinCountA3", 1.0f);
        probabilityB2 = ini.ReadFloat(sessionStrA, "probabilityB2", 1.0f);
        probabilityB3 = ini.ReadFloat(sessionStrA, "probabilityB3", 1.0f);
        probabilityB4 = ini.ReadFloat(sessionStrA, "probabilityB4", 1.0f);

        //C
        coolingTimeC = ini.ReadFloat(sessionStrA, "coolingTimeC", 1.0f);
        //D
        coolingTimeD = ini.ReadFloat(sessionStrA, "coolingTimeD", 1.0f);
    }
}
