/*
 * When started, requests the ride list through JiaoSheNet; Click has an empty body.
 */
using UnityEngine;

public class EnterZuoJi : MonoBehaviour {

    void Start()
    {
        JiaoSheNet.m_Instance.RequireRideList();
    }

    public void Click()
    {
    }

}
