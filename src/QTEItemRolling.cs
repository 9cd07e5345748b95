/*
 * Runs a vine quick-time trap. Once the player comes within startRollingDistance, it shows the
 * QteVine child and lowers the player's speed ratio. A click or touch on this object then hides
 * the vine, disables the colliders, restores the speed and shows a success effect for one second.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TouchScript.Gestures;

public class QTEItemRolling : MonoBehaviour {

    /// <summary>
    /// Distance from the player's parent transform at which the trap starts.
    /// </summary>
    public float startRollingDistance = 5f;
    public float TouchSpeed=10f;//投掷速度		
    public float SlowTime;
    bool isTrigger = false;
    private bool bStartRolling = false;
    private TouchStatus mTouchState = TouchStatus.TouchNil;
    private Animator m_animator;
    Animation _ani;

    private void Start()
    {
       
    }

    void Update()
    {
        // Nothing happens while the player sleeps.
        if (MainPlayerController.Instance._isSleep) return;
        // Runs only when the game status differs from the enum's default value.
        if (AdminTools.Instance.GetGameStatus() != default(APPSTATUS))
        {

            // Phase one waits for the player to get close; phase two waits for the tap.
            if (!bStartRolling)
            {
                Vector3 playerPos = MainPlayerController.Instance.transform.parent.transform.position;
                float distance = Vector3.Distance(playerPos, this.transform.position);
                if (distance <= 0)
                {
                    distance = -distance;
                }
                if (distance < startRollingDistance)//距离小于缠绕距离
                {
                    bStartRolling = true;
                    this.transform.FindChild("QteVine").gameObject.SetActive(true);
                    SoundManager.instance.PlayingSound("Sound_Tengwan_QTE");
                    // The ratio is TouchSpeed divided by the player's speed; with 10 and 20 it
                    // becomes 0.5.
                    MainPlayerController.Instance.speedRatio = TouchSpeed/MainPlayerController.Instance.speed;
                    CameraEffectTriggerCoef coef = new CameraEffectTriggerCoef();
                    coef.cameraCoef = new CameraCoef();
                    coef.cameraCoef.weiXing = 10.0f;
                    CameraPosition.Instance.VineQteCameral(coef);
                }
            }
            else
            {
                // isTrigger makes the release happen only once.
                if (!isTrigger)
                {

                    if (Input.GetMouseButtonDown(0) || mTouchState == TouchStatus.TouchEnd)
                    {
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        RaycastHit hit;
                        // A one-bit mask, so the ray tests only the Default layer.
                        int layerDefault = 1 << LayerMask.NameToLayer("Default");
                        // The hit must be within 100 units and be this object or one of its
                        // children.
                        if (Physics.Raycast(ray, out hit, 100f, layerDefault) && hit.transform.IsChildOf(this.transform))
                        {
                            Debug.Log("点 我********************");
                            this.transform.FindChild("QteVine").gameObject.SetActive(false);
                            SoundManager.instance.PlayingSound("Sound_Tengwan_QTEyes");
                            // Turns off this collider and the parent's so later rays and contacts
                            // ignore the trap.
                            this.transform.GetComponent<BoxCollider>().enabled = false;
                        this.transform.parent.GetComponent<BoxCollider>().enabled = false;
                        
                        
                        MainPlayerController.Instance.speedRatio = 1f;
                        isTrigger = true;
                        // Starts the coroutine by name, so renaming shengli would break this call.
                        StartCoroutine("shengli");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits SlowTime seconds, then applies the TouchSpeed ratio again.
    /// </summary>
    IEnumerator slow()
    {
        yield return new WaitForSeconds(SlowTime);
        MainPlayerController.Instance.speedRatio = TouchSpeed / MainPlayerController.Instance.speed;
    }

    /// <summary>
    /// Shows the sibling Effect_shibai for one second.
    /// </summary>
    IEnumerator shibai() {
        this.transform.parent.FindChild("Effect_shibai").gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        this.transform.parent.FindChild("Effect_shibai").gameObject.SetActive(false);
    }

    IEnumerator shengli() {
        this.transform.parent.FindChild("Effect_shengli").gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        this.transform.parent.FindChild("Effect_shengli").gameObject.SetActive(false);
    }
}
