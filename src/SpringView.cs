/*
 * Snaps a scrolling NGUI panel to slots spaced ObjWidth apart. The slots are measured leftward
 * from the position recorded in Start, and the panel is moved by starting a SpringPanel toward the
 * chosen slot.
 */
using UnityEngine;

public class SpringView : MonoBehaviour {

    /// <summary>
    /// Cached Transform.
    /// </summary>
    public Transform mTrans;

    /// <summary>
    /// Panel that is sprung into position.
    /// </summary>
    public UIPanel mPanel;

    public Vector3 StartPos;
    public float OffSetX = 5.0f;
    public float ObjWidth = 126.0f;
    public int step = 10;
    public int count = 5;

    /// <summary>
    /// Grabs required components and remembers the start position.
    /// </summary>
    void Start ()
    {
        mTrans = transform;
        mPanel = GetComponent<UIPanel>();
        StartPos = this.transform.localPosition;
    }

    public void Align()
    {
        // With the defaults at i = 0, the panel springs to StartPos.x once it is more than 5 left
        // of it. It springs to StartPos.x − 126 once it is left of StartPos.x − 76 (126 − 5·10). A
        // later Begin in the same pass replaces an earlier target.
        for(int i =0; i < count-1; i++)
        {
            if (transform.localPosition.x < StartPos.x - ObjWidth * i - OffSetX)
            {
                Vector3 pos = new Vector3(StartPos.x - ObjWidth * i, StartPos.y, StartPos.z);
                SpringPanel.Begin(mPanel.gameObject, pos, 13);
            }
            if (transform.localPosition.x < StartPos.x - ObjWidth * (i + 1) + OffSetX *step)
            {
                Vector3 pos = new Vector3(StartPos.x - ObjWidth * (i+1), StartPos.y, StartPos.z);
                SpringPanel.Begin(mPanel.gameObject, pos, 13);
            }
 
        }
    }
    void OnGUI()
    {
        // OnGUI can run several times a frame, and filtering on Repaint runs Align only on the
        // repaint pass.
        if (Event.current.type == EventType.Repaint && !Input.GetMouseButton(0) && Input.touchCount == 0)
        {
            Align();
        }
    }
    // Update is called once per frame
    void Update ()
    {
	
	}
}
