/*
 * Lets a button stop the assigned TweenScale by disabling it.
 */
using UnityEngine;
/* 按下按钮关闭缩小产生的震动 */
public class DisableTweenScale : MonoBehaviour {
    public TweenScale m_TweenObj;
    
    public void DisableTween() {
        m_TweenObj.enabled = false;
    }
}
