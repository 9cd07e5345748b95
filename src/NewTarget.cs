/*
 * Holds a score, plus a static list field that starts out null.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewTarget  
{
    public static List<NewTarget> newTargets;
    public int score;
}
