/*
 * Chains z-axis rotations set up in the inspector through iTween. Start turns each RotateArgs
 * entry's NextPlyer value into the name of one of five RotateLoop methods, then runs RotateLoop_1.
 * Each RotateLoop method tweens to its entry's angle over that entry's time and names the next
 * method as iTween's oncomplete callback on this object. The entries therefore play in whatever
 * order those names form, which can loop back to an earlier entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RotateArgs
{
    /// <summary>
    /// Target z angle in degrees passed to iTween.RotateTo.
    /// </summary>
    public float angel;
    /// <summary>
    /// Tween duration in seconds.
    /// </summary>
    public float Time;
   
    /// <summary>
    /// Chooses which RotateLoop method runs after this entry finishes; Start converts it into a
    /// method name.
    /// </summary>
    public FuncStr NextPlyer;

    /// <summary>
    /// Set only through SetNextFunc; as a private field it is not serialized, so Start fills it
    /// each run.
    /// </summary>
    private string nextFunc;



    /// <summary>
    /// Returns the name it has just stored.
    /// </summary>
    public string SetNextFunc(string args)
    {
        nextFunc = args;
        return nextFunc;
    }

    public string GetNextFunc()
    {
        return nextFunc;
    }
}


public class UIRotate : MonoBehaviour {

    public List<RotateArgs> Rotate;

	// Use this for initialization
	void Start () {

        // Every name is resolved before the first tween begins, because each RotateLoop method
        // reads GetNextFunc when it builds its table.
        for (int i = 0; i < Rotate.Count; i++)
         {
             switch(Rotate[i].NextPlyer)
             {
                 case FuncStr.Loop_1:
                      Rotate[i].SetNextFunc("RotateLoop_1");
                      break;
                 case FuncStr.Loop_2:
                      Rotate[i].SetNextFunc("RotateLoop_2");
                      break;
                 case FuncStr.Loop_3:
                      Rotate[i].SetNextFunc("RotateLoop_3");
                      break;
                 case FuncStr.Loop_4:
                      Rotate[i].SetNextFunc("RotateLoop_4");
                      break;
                 case FuncStr.Loop_5:
                      Rotate[i].SetNextFunc("RotateLoop_5");
                      break;
             }
        }
        RotateLoop_1();


	}

    IEnumerator AnimataionCoroutine() {
        
        yield return new WaitForSeconds(5);
        
    }

    void RotateLoop_1()
    {
        // A missing or null entry ends the chain without error; for example, with three entries, a
        // jump to RotateLoop_4 does nothing.
        if (Rotate.Count <= 0 || Rotate[0] == null)
            return;

        Hashtable table = new Hashtable();

        table.Add("rotation", new Vector3(0, 0, Rotate[0].angel));
        table.Add("time", Rotate[0].Time);
        // iTween looping is off; any repetition comes only from oncomplete naming an earlier
        // RotateLoop method.
        table.Add("loopType", iTween.LoopType.none);
        // When the rotation finishes, iTween calls this method name on oncompletetarget, which
        // starts the next step.
        table.Add("oncomplete", Rotate[0].GetNextFunc());
        table.Add("oncompletetarget", this.gameObject);
        // RotateTo tweens toward a target rotation, not by an amount, so two steps in a row with
        // the same angle produce no visible turn.
        iTween.RotateTo(gameObject, table);
    }
    void RotateLoop_2()
    {
        // Same steps as RotateLoop_1, using the second entry.
        if (Rotate.Count <= 1 || Rotate[1] == null)
            return;
        Hashtable table = new Hashtable();

        table.Add("rotation", new Vector3(0, 0, Rotate[1].angel));
        table.Add("time", Rotate[1].Time);
        table.Add("loopType", iTween.LoopType.none);
        table.Add("oncomplete", Rotate[1].GetNextFunc());
        table.Add("oncompletetarget", this.gameObject);
        iTween.RotateTo(gameObject, table);
    }
    void RotateLoop_3()
    {
        // Same steps, using the third entry.
        if (Rotate.Count <= 2 || Rotate[2] == null)
            return;
        Hashtable table = new Hashtable();

        table.Add("rotation", new Vector3(0, 0, Rotate[2].angel));
        table.Add("time", Rotate[2].Time);
        table.Add("loopType", iTween.LoopType.none);
        table.Add("oncomplete", Rotate[2].GetNextFunc());
        table.Add("oncompletetarget", this.gameObject);
        iTween.RotateTo(gameObject, table);
    }
    void RotateLoop_4()
    {
        // Same steps, using the fourth entry.
        if (Rotate.Count <= 3 || Rotate[3] == null)
            return;
        Hashtable table = new Hashtable();

        table.Add("rotation", new Vector3(0, 0, Rotate[3].angel));
        table.Add("time", Rotate[3].Time);
        table.Add("loopType", iTween.LoopType.none);
        table.Add("oncomplete", Rotate[3].GetNextFunc());
        table.Add("oncompletetarget", this.gameObject);
        iTween.RotateTo(gameObject, table);
    }
    void RotateLoop_5()
    {
        // Same steps, using the fifth and last entry a NextPlyer value can reach.
        if (Rotate.Count <= 4 || Rotate[4] == null)
            return;
        Hashtable table = new Hashtable();

        table.Add("rotation", new Vector3(0, 0, Rotate[4].angel));
        table.Add("time", Rotate[4].Time);
        table.Add("loopType", iTween.LoopType.none);
        table.Add("oncomplete", Rotate[4].GetNextFunc());
        table.Add("oncompletetarget", this.gameObject);
        iTween.RotateTo(gameObject, table);
    }
    
	// Update is called once per frame
	void Update () {
	
	}
}
