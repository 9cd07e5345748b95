/*
 * Each frame sets this object's scale to ScaleSize, which Start fixes at 200, while its local x is
 * within 1 of zero, and to 100 otherwise. The scaling runs at once inside a newly started
 * coroutine, which then waits 0.01 seconds and ends.
 */
using UnityEngine;
using System.Collections;

public class onePlayerSkill : MonoBehaviour
{
    public float ScaleSize = 0;
    private void Start()
    {
        ScaleSize = 200;
    }
    // Update is called once per frame
    void Update()
    {
        SetCenterScale();
    }
    void SetCenterScale()       //运动时居中的角色变大
    {
        StartCoroutine(jugeInCenter());
    }
    IEnumerator jugeInCenter()
    {
        if (Mathf.Abs(transform.localPosition.x) <= 1)
        {
            transform.localScale = new Vector3(ScaleSize, ScaleSize, ScaleSize);
        }
        else
        {
            transform.localScale = new Vector3(100, 100, 100);
        }
        yield return new WaitForSeconds(0.01f);
    }
}
