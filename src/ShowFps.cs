/*
 * Sets the target frame rate to 60 and keeps a smoothed frame time.
 */
using UnityEngine;

public class ShowFps : MonoBehaviour
{
    public ShowFps()
    {
    }

    //定义每几帧显示一次
    int _showFpsSpeed = 0;
    //定义需要的变量
    float _fps = 0.0f;
    float _deltaTime = 0.0f;
    void Start()
    {
        Application.targetFrameRate = 60;
    }

    void OnGUI()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame moves _deltaTime 10% of the way toward the latest frame time.
        _deltaTime += (Time.deltaTime - _deltaTime) * 0.1f;
    }

}
