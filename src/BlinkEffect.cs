/*
 * Pulses this object's UISprite alpha by ramping one timer from 0 up to 1 and back down, one
 * second each way.
 */
using UnityEngine;

public class BlinkEffect : MonoBehaviour
{
    private bool boo;
    /// <summary>
    /// Starting at 1 makes the first frame flip to fading out.
    /// </summary>
    private  float tim = 1;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
    void Update()
    {

        if (!boo)
        {
            tim += Time.deltaTime;
            if (tim >= 1)
            {
                boo = true;
            }
           
        }
        else
        {
            tim -= Time.deltaTime;
            if (tim <= 0)
            {
                boo = false;
            }
            
        }
        this.gameObject.GetComponent<UISprite>().alpha = tim;
    }
}
