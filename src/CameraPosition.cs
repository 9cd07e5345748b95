/*
 * Drives the main camera so that it trails an anchor object (mCamViw) and adds scripted moves on
 * top of that. FollowCamera is the core loop. Each frame it eases the camera toward the anchor
 * plus an offset chosen by rot and boss_displace, which SetCamDir sets from the camera's yaw and
 * the XML coefficients loaded in Start. The easing rate is the player's speed divided by weixing.
 * Trigger, PVP and boss coroutines move the anchor or the camera and change weixing, and some of
 * them save the old anchor pose so a later reset trigger can restore it. Awake must run before
 * anyone uses Instance, and Start must build the coefficient dictionary before SetCamDir is
 * called. Update fades the colour filter's saturation.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Globalization;



public class CameraPosition : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so the last component to wake up owns the reference.
    /// </summary>
    public static CameraPosition Instance;

    /// <summary>
    /// The anchor that the main camera chases in FollowCamera. Triggers and the PVP code move it in
    /// local space, and StartCamFollow does nothing while it is null.
    /// </summary>
    public GameObject mCamViw;

    /// <summary>
    /// Loop condition of FollowCamera. Start clears it so that the first StartCamFollow call can
    /// launch the coroutine.
    /// </summary>
    private bool mbFollow = true;
    private float mfFollowSpeed = 0.0f;
    /// <summary>
    /// Handle kept so StopCameraFollow can stop the follow coroutine even while it is inside one of
    /// its inner loops.
    /// </summary>
    private Coroutine mFollowCoroutine;
    private Vector3 mFollowTransform;//记录上一帧的角色的位置信息和人物的偏移量

    public Camera mMainCamera;
    public GameObject _childCamera;

    /// <summary>
    /// Together with theta and phai, SetCameraCoef fills this from the "Back"/"Front" XML entries.
    /// OnDrawGizmos reads them as spherical coordinates in degrees.
    /// </summary>
    public float radius;//圆形半径  关联weixing
    public float theta;//围绕Y轴旋转  人物前后
    public float phai;//围绕X旋转的角度  人物左右

    //是否翻转摄像机
    public bool isReverseCamera = false;
    //是否调用输入控制
    public bool useInput = false;
    //是否强制转向
    public bool isFixRotation = false;

    //是否显示场景特效
    public bool showEffect = false;
    //临时标记是否需要拉远镜头 - 因为quickTimeEvent可能会停止协程 所以在此需要标记
    bool needShowFarCamera = false;

    /// <summary>
    /// Drop in local y and z applied by SpeedUpCameraEffect before it eases back.
    /// </summary>
    public float speedUpCam_y = 2.0f;
    public float speedUpCam_z = 2.0f;

    /// <summary>
    /// Seconds per phase of SpeedUpCameraEffect, because progress grows by deltaTime divided by
    /// this value; with 1, the dip takes about one second and the return another.
    /// </summary>
    public float speedUpCam_speed = 1;

    /// <summary>
    /// Seconds per phase of SlideCameraEffect; slideDistance is added to the anchor's local y, and
    /// the result is clamped at 1.
    /// </summary>
    public float slideSpeed = 0.2f;
    public float slideDistance = -2.5f;
    //摄像机震动参数
    public float weixing = 4f;//作用是角色与摄像机角度  数值越大与角色距离越小
    public float rot_value = 180;
    /// <summary>
    /// Offset distance copied into boss_displace when SetCamDir selects the "Front" coefficients.
    /// </summary>
    public float boss_displace_value = 20f;
    public bool TriggerEnable = true;
    /// <summary>
    /// Played one after another by ShowEffectCoroutine when showEffect is set at Start.
    /// </summary>
    public CameraEffectTriggerCoef[] coefs;
    private bool mbDir = false;

    /// <summary>
    /// Built in Start from the XML, keyed by each element's name attribute. SetCamDir looks up
    /// "Back" and "Front".
    /// </summary>
    private Dictionary<string, CameraCoef> mCameraCoefDict;
    /// <summary>
    /// oldRotation, oldPostion and oldWeiXing are saved when a non-reset trigger starts and written
    /// back when a RestCarmera trigger runs.
    /// </summary>
    private Quaternion oldRotation;
    public bool isSlideCamera = false;


    private Vector3 oldPostion = new Vector3(0,0,0);

    private float oldWeiXing;

    /// <summary>
    /// Yaw in degrees, set by SetCamDir to 0, 90, 180 or 270. FollowCamera truncates it to int to
    /// pick the offset axis and also uses it as a forced yaw during boss combat with
    /// isReverseCamera.
    /// </summary>
    private float rot = 0;
    /// <summary>
    /// Zero after SetCamDir(true), boss_displace_value after SetCamDir(false). It is the length of
    /// the follow offset along the axis picked by rot.
    /// </summary>
    private float boss_displace = 0;

    private Camera mEffectCamera;

    /// <summary>
    /// Faded by Update while one of the two flags below is set.
    /// </summary>
    ColorCorrectionCurves _cameraFilter;
    bool _beBlackAndWhite;
    bool _beMulticolor;

    /// <summary>
    /// Direction code written by FollowCamera (2 for rot 90, 1 for 270, 3 for 0, 0 otherwise). The
    /// boss and small-monkey lerps read it to pick the axis they push the camera along.
    /// </summary>
    private int BossTurnforDirect;
    //滑溜镜头时保留的距离 
    private float HoldDownDistance;
    /// <summary>
    /// HoldDownDistance is added to the offset's y. HoldBackDistance shortens the boss_displace
    /// offset along the active axis, so with boss_displace 20 and hold-back 2 the camera sits 18
    /// units out.
    /// </summary>
    private float HoldBackDistance;

    //这两个东西检测PVP碰撞ReverseObject的
    public bool OnNewComerWin;
    /// <summary>
    /// Consumed once by FollowCamera, which clears it and plays a three-second swing around the
    /// player.
    /// </summary>
    public bool isPVPReverse180 = false;
    /// <summary>
    /// Checked inside the ITEM_MODE follow loop; when set it starts PVPover and stops following.
    /// </summary>
    public bool isPVPReverse180end = false;
    /// <summary>
    /// Local anchor position and weixing forced every frame while the game type is ITEM_MODE.
    /// </summary>
    public Vector3 PVPcam = new Vector3(0, 3.5f, -4.5f);
    public int PVPweixing = 3;
    #region Camera Follow
    //摄像机跟随移动(必须通过函数来调用,因为要计算与当前角色位置的差值)
    public void StartCamFollow(float speed)
    {
        // The speed argument is stored first, but if following was off it is overwritten with 4,
        // so StartCamFollow(10) from a stopped state leaves 4. StopAllCoroutines cancels every
        // coroutine on this component, including running triggers, PVPover and boss lerps.
        if (mCamViw == null)
            return;

        SetCamFollowSpeed(speed);

        //只有当摄像机不跟随的时候再跟随
        if (mbFollow == false)
        {
            //开关
            mbFollow = true;
            SetCamFollowSpeed(4f);

            StopAllCoroutines();
            mFollowCoroutine = StartCoroutine(FollowCamera());
        }
    }

    //摄像机停止跟随
    public void StopCameraFollow()
    {
        // Clearing the flag alone would let a running inner sequence, such as a PVP swing, finish
        // first; stopping the coroutine ends it immediately.
        mbFollow = false;
        if (mFollowCoroutine != null)
            StopCoroutine(mFollowCoroutine);
    }
    //镜头控制，holdowndis在Z轴方向上拉近或拉远
    public void KeepTheDistanceForAxisOfCamera(float holdowndis = 0, float holdbackdis = 0)
    {
        // Values persist until the next call; calling with no arguments resets both offsets to
        // zero.
        HoldDownDistance = holdowndis;
        HoldBackDistance = holdbackdis;
    }

    public void setCamFollow(bool follow)
    {
        // True is routed through StartCamFollow after forcing the flag false, because
        // StartCamFollow only starts when following is off; this always restarts the loop. False
        // only clears the flag, and the coroutine exits at its next check.
        this.mbFollow = follow;

        if (mbFollow)
        {
            mbFollow = false;
            this.StartCamFollow(4f);//先执行2f的值,实现开始无摄像机延迟问题
        }
    }

    public void setCamViewPosition(Vector3 target)
    {
        mCamViw.transform.position = target;
    }

    public void setCamViewRotation(float x, float y, float z)
    {
        // Sets the anchor's world rotation, which FollowCamera then eases the camera toward.
        mCamViw.transform.rotation = Quaternion.Euler(x, y, z);
    }
    public void SetCamFollowSpeed(float speed)
    {
        mfFollowSpeed = speed;
    }

    public void startSpeedUpCameraEffect()
    {
        // Started by name so that the string-based StopCoroutine inside it matches.
        StartCoroutine("SpeedUpCameraEffect");
    }

    IEnumerator SpeedUpCameraEffect()
    {


        float timeP = 0f;
        // Phase one lowers y and z by the speedUp offsets from where the anchor started. Phase two
        // lerps y and z back to those starting values, keeping x at the current value.
        Vector3 destPosition = mCamViw.transform.localPosition;
        while (timeP < 1f)
        {
            mCamViw.transform.localPosition = Vector3.Lerp(destPosition, new Vector3(destPosition.x, destPosition.y - speedUpCam_y, destPosition.z - speedUpCam_z), timeP);
            timeP += Time.deltaTime / speedUpCam_speed;
            yield return null;
        }

        float timeR = 0f;
        Vector3 destPosition2 = mCamViw.transform.localPosition;
        while (timeR < 1f)
        {
            mCamViw.transform.localPosition = Vector3.Lerp(destPosition2, new Vector3(destPosition2.x, destPosition.y, destPosition.z), timeR);
            timeR += Time.deltaTime / speedUpCam_speed;
            yield return null;
        }

        StopCoroutine("SpeedUpCameraEffect");
    }

    public void startSlideCameraEffect()
    {
    }

    /// <summary>
    /// Lowers the anchor by slideDistance over slideSpeed seconds without letting y go under 1,
    /// then eases y back to its starting height. From y 3 with -2.5 the target 0.5 is clamped to 1.
    /// </summary>
    IEnumerator SlideCameraEffect()
    {

        float timeP = 0f;
        Vector3 destPosition = mCamViw.transform.localPosition;
        Quaternion destRotation = mCamViw.transform.localRotation;
        Quaternion toRotation = Quaternion.Euler(new Vector3(mCamViw.transform.localRotation.x + 5, mCamViw.transform.localRotation.y, mCamViw.transform.localRotation.z));
        while (timeP < 1f)
        {
            mCamViw.transform.localPosition = Vector3.Lerp(destPosition, new Vector3(destPosition.x, destPosition.y + slideDistance, destPosition.z), timeP);

            if (mCamViw.transform.localPosition.y <= 1)
            {
                mCamViw.transform.localPosition = new Vector3(mCamViw.transform.localPosition.x, 1, mCamViw.transform.localPosition.z);
            }

            timeP += Time.deltaTime / slideSpeed;
            yield return null;
        }

        float timeR = 0f;
        Vector3 destPosition2 = mCamViw.transform.localPosition;
        while (timeR < 1f)
        {
            // Returns only y to the original height; x and z keep their current values.
            mCamViw.transform.localPosition = Vector3.Lerp(destPosition2, new Vector3(destPosition2.x, destPosition.y, destPosition2.z), timeR);
            timeR += Time.deltaTime / slideSpeed;


            yield return null;
        }

        if (mCamViw.transform.localPosition.y <= 1)
        {
            mCamViw.transform.localPosition = new Vector3(mCamViw.transform.localPosition.x, 1, mCamViw.transform.localPosition.z);
        }

        StopCoroutine("SlideCameraEffect");
        // Clears the flag at the end so callers can tell the slide has finished.
        isSlideCamera = false;

    }


    /// <summary>
    /// Each pass of the outer loop is either one frame of normal following or a whole scripted
    /// sequence. If no main camera was found, it yields once and ends.
    /// </summary>
    IEnumerator FollowCamera()
    {//摄像机在这边设置跟随
        if (mMainCamera != null)
        {
            while (mbFollow)
            {
                float cam_dis = 0f;
                // While the scene path is not ready this waits one frame, then carries on with the
                // rest of the same pass.
                if (!ScenePath.Instance.startIsReady)
                {
                    yield return null;
                }
                if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
                {
                    mCamViw.transform.localPosition = PVPcam;
                    weixing = PVPweixing;
                }
                // The flag is not cleared here, so while it stays true every pass orbits the
                // player's run model for about one second at 180 degrees per second, roughly half
                // a turn.
                if (OnNewComerWin)
                {
                    float tim1 = 1;
                    while (tim1 >= 0)
                    {
                        tim1 -= Time.deltaTime;
                        mMainCamera.transform.LookAt(Player.MainPlayer.runModel.transform);
                        mMainCamera.transform.RotateAround(Player.MainPlayer.runModel.transform.position, Vector3.up, Time.deltaTime * 180);
                        yield return null;
                    }
                }
                // Jumps behind the player at +20 z, eases toward +8 z for one second, orbits about
                // half a turn, then eases toward -8 z. Each eased step closes deltaTime of the
                // remaining gap per frame, so one second covers only about 63% of it.
                if (isPVPReverse180)
                {

                    isPVPReverse180 = false;
                    mMainCamera.transform.position = MainPlayerController.Instance.transform.position + new Vector3(0, 5, 20);
                    float t1 = 1f;
                    while (t1 > 0)
                    {
                        mMainCamera.transform.position = Vector3.Lerp(mMainCamera.transform.position, MainPlayerController.Instance.transform.position + new Vector3(0, 5, 8), Time.deltaTime);
                        t1 -= Time.deltaTime;
                        yield return null;
                    }
                    t1 = 1f;
                   

                    while (t1 > 0)
                    {
                        mMainCamera.transform.RotateAround(MainPlayerController.Instance.transform.position, new Vector3(0, 1, 0), 180 * Time.deltaTime);
                        t1 -= Time.deltaTime;
                        yield return null;
                    }
                    t1 = 1f;


                    while (t1 > 0)
                    {
                        mMainCamera.transform.position = Vector3.Lerp(mMainCamera.transform.position, MainPlayerController.Instance.transform.position + new Vector3(0, 5, -8), Time.deltaTime);
                        t1 -= Time.deltaTime;
                        yield return null;
                    }


                }
                else
                {
                    // Computed once per pass; inside the ITEM_MODE loop below it is not
                    // recomputed, so it keeps the value from PVPweixing set above.
                    cam_dis = MainPlayerController.Instance.Speed / weixing;
                    if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
                    {
                        // Waits 4.4 seconds before pinning the anchor to PVPcam each frame with a
                        // zero local rotation. It leaves when the mode changes, following stops,
                        // or the end flag hands control to PVPover.
                        yield return new WaitForSeconds(4.4f);//万能的4.4f
                        while (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE && mbFollow)
                        {
                            mCamViw.transform.localPosition = PVPcam;
                            weixing = PVPweixing;
                            mMainCamera.transform.position = Vector3.Lerp(mMainCamera.transform.position, mCamViw.transform.position, cam_dis * Time.deltaTime);
                            mMainCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
                            if (isPVPReverse180end)
                            {

                                StartCoroutine("PVPover");
                                mbFollow = false;
                                isPVPReverse180end = false;
                            }
                            yield return null;
                        }
                    }
                    else
                    {
                        // rot is truncated, so 90.7 counts as 90. For 90 the offset is
                        // (-boss_displace + HoldBack, HoldDown, 0); for 270 it is mirrored on x;
                        // for 0 it lies along -z; every other value, including 180, places it
                        // along +z.
                        if ((int)rot == 90)
                        {
                            BossTurnforDirect = 2;
                            mMainCamera.transform.position = Vector3.Lerp(mMainCamera.transform.position, mCamViw.transform.position + new Vector3(-boss_displace + HoldBackDistance, HoldDownDistance, 0),
                                cam_dis * Time.deltaTime);
                        }
                        else if ((int)rot == 270)
                        {
                            BossTurnforDirect = 1;
                            mMainCamera.transform.position = Vector3.Lerp(mMainCamera.transform.position, mCamViw.transform.position + new Vector3(boss_displace - HoldBackDistance, HoldDownDistance, 0),
                                cam_dis * Time.deltaTime);
                        }
                        else if ((int)rot == 0)
                        {
                            BossTurnforDirect = 3;
                            mMainCamera.transform.position = Vector3.Lerp(mMainCamera.transform.position, mCamViw.transform.position + new Vector3(0, HoldDownDistance, -boss_displace + HoldBackDistance),
                                cam_dis * Time.deltaTime);
                        }
                        else
                        {
                            BossTurnforDirect = 0;
                            if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
                            {
                                Debug.Log("强制camVIew");
                            }
                            mMainCamera.transform.position = Vector3.Lerp(mMainCamera.transform.position, mCamViw.transform.position + new Vector3(0, HoldDownDistance, boss_displace - HoldBackDistance),
                                cam_dis * Time.deltaTime);
                        }

                        // While a boss combat object exists, isReverseCamera snaps yaw to rot and
                        // keeps pitch and roll. Otherwise rotation eases toward the anchor unless
                        // a trigger owns rotation through needShowFarCamera or the seven-road flag
                        // is set.
                        if (BossLoader.Instance.bossCombat)
                        {
                            //因为要强制蜡笔小新竖着出现出场图，所以特写boss的时候必须摄像机是朝前看
                            if (isReverseCamera)
                            {
                                mMainCamera.transform.rotation = Quaternion.Euler(mMainCamera.transform.eulerAngles.x, rot,
                                    mMainCamera.transform.eulerAngles.z);
                            }
                            else
                            {
                                if (!needShowFarCamera && !GameMessageMgr.Instance.isOnSevenRoad)
                                {
                                    Quaternion qua = mCamViw.transform.rotation;
                                    mMainCamera.transform.rotation = Quaternion.Lerp(mMainCamera.transform.rotation, qua,
                                        cam_dis * Time.deltaTime);
                                }
                            }
                        }
                        else if (!needShowFarCamera)
                        {
                            Quaternion qua = mCamViw.transform.rotation;
                            mMainCamera.transform.rotation = Quaternion.Lerp(mMainCamera.transform.rotation, qua,
                                cam_dis * Time.deltaTime);
                        }
                        // Normal following yields once per pass; the scripted branches yield
                        // inside their own loops instead.
                        yield return null;
                    }
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Moves the camera along one world axis by deltaTime × distance each frame, so over time
    /// seconds it travels about time × distance (0.8 × for codes 1 and 2). With from and to 10
    /// apart and time 1, code 0 pulls it about 10 units toward -z. It then holds that spot until
    /// time reaches -1.5.
    /// </summary>
    IEnumerator LerpCamToBoss(Vector3 from, Vector3 to, float time, bool isLerpCamToBoss)
    {
        Vector3 Bosstoposition = Vector3.zero;
        while (isLerpCamToBoss)
        {
            time -= Time.deltaTime;

            float distance = Vector3.Distance(from, to);
            if (BossTurnforDirect == 0)//朝上的
            {
                mMainCamera.transform.position = new Vector3(mMainCamera.transform.position.x, mMainCamera.transform.position.y, mMainCamera.transform.position.z - (Time.deltaTime * distance));
            }
            else if (BossTurnforDirect == 1)//朝左的
            {
                mMainCamera.transform.position = new Vector3(mMainCamera.transform.position.x - Time.deltaTime * 0.8f * distance, mMainCamera.transform.position.y, mMainCamera.transform.position.z);
            }
            else if (BossTurnforDirect == 2)//朝右的
            {
                mMainCamera.transform.position = new Vector3(mMainCamera.transform.position.x + Time.deltaTime * 0.8f * distance, mMainCamera.transform.position.y, mMainCamera.transform.position.z);
            }
            else if (BossTurnforDirect == 3)//朝下的
            {
                mMainCamera.transform.position = new Vector3(mMainCamera.transform.position.x, mMainCamera.transform.position.y, mMainCamera.transform.position.z + (Time.deltaTime * distance));
            }
            if (time <= 0f)
            {
                Bosstoposition = mMainCamera.transform.position;
                isLerpCamToBoss = false;
                yield return null;
            }
            else
            {
                yield return null;
            }
        }
        // If the coroutine started with isLerpCamToBoss false, the first loop is skipped and the
        // camera is held at Vector3.zero for time + 1.5 seconds.
        while (!isLerpCamToBoss)
        {
            time -= Time.deltaTime;
            mMainCamera.transform.position = Bosstoposition;
            if (time <= -1.5f)
            {
                break;
            }
            yield return null;

        }
    }

    /// <summary>
    /// Like LerpCamToBoss, but it uses separate per-axis distances, picks the sign of the move from
    /// the camera's current x or z, and always rises in y. The hold afterwards lasts until time
    /// reaches -0.75.
    /// </summary>
    IEnumerator LerpCamToSmallmonkey(Vector3 from, Vector3 to, float time, bool isLerpCamToBoss)
    {
        Vector3 Bosstoposition = Vector3.zero;
        while (isLerpCamToBoss)
        {
            time -= Time.deltaTime;

            float distancez = Mathf.Abs(from.z - to.z);
            float distancex = Mathf.Abs(from.x - to.x);
            float distancey = Mathf.Abs(from.y - to.y);
            // The follow flag on the boss opening is switched off around the move and back on in
            // the same frame.
            BossLoader.Instance.bossCombat.mBossOpeningLeave.SmallMonkeyParentNullFollow = false;
            if (BossTurnforDirect == 0)//朝上的
            {
                if (mMainCamera.transform.position.z > 0)
                {
                    mMainCamera.transform.position = new Vector3(mMainCamera.transform.position.x + Time.deltaTime * distancex, mMainCamera.transform.position.y + Time.deltaTime * distancey, mMainCamera.transform.position.z + Time.deltaTime * distancez);
                }
                else
                {
                    mMainCamera.transform.position = new Vector3(mMainCamera.transform.position.x - Time.deltaTime * distancex, mMainCamera.transform.position.y + Time.deltaTime * distancey, mMainCamera.transform.position.z - Time.deltaTime * distancez);
                }
            }
            else if (BossTurnforDirect == 1)//朝左的
            {

                if (mMainCamera.transform.position.x > 0)
                {
                    mMainCamera.transform.position = new Vector3(mMainCamera.transform.position.x - Time.deltaTime * distancez, mMainCamera.transform.position.y + Time.deltaTime * distancey, mMainCamera.transform.position.z + Time.deltaTime * distancex);
                }
                else
                {
                    mMainCamera.transform.position = new Vector3(mMainCamera.transform.position.x + Time.deltaTime * distancez, mMainCamera.transform.position.y + Time.deltaTime * distancey, mMainCamera.transform.position.z - Time.deltaTime * distancex);
                }
            }
            else if (BossTurnforDirect == 2)//朝右的
            {
                mMainCamera.transform.position = new Vector3(mMainCamera.transform.position.x - Time.deltaTime * distancez, mMainCamera.transform.position.y + Time.deltaTime * distancey, mMainCamera.transform.position.z);
            }
            else//朝下
            {
                if (mMainCamera.transform.position.x > 0)
                {
                    mMainCamera.transform.position = new Vector3(mMainCamera.transform.position.x - Time.deltaTime * distancez, mMainCamera.transform.position.y + Time.deltaTime * distancey, mMainCamera.transform.position.z + Time.deltaTime * distancex);
                }
                else
                {
                    mMainCamera.transform.position = new Vector3(mMainCamera.transform.position.x + Time.deltaTime * distancez, mMainCamera.transform.position.y + Time.deltaTime * distancey, mMainCamera.transform.position.z - Time.deltaTime * distancex);
                }
            }
            BossLoader.Instance.bossCombat.mBossOpeningLeave.SmallMonkeyParentNullFollow = true;
            if (time <= 0f)
            {
                Bosstoposition = mMainCamera.transform.position;
                isLerpCamToBoss = false;
                yield return null;
            }
            else
            {
                yield return null;
            }
        }
        while (!isLerpCamToBoss)
        {
            time -= Time.deltaTime;
            mMainCamera.transform.position = Bosstoposition;
            if (time <= -0.75f)
            {
                break;
            }
            yield return null;

        }
    }
    /// <summary>
    /// isboss picks the boss push or the small-monkey push. Both run alongside the follow
    /// coroutine.
    /// </summary>
    public void LerpCamToBossCourtine(Vector3 from, Vector3 to, float time, bool isLerpCamToBoss, bool isboss)
    {

        if (isboss)
        {
            StartCoroutine(LerpCamToBoss(from, to, time, isLerpCamToBoss));
        }
        else
        {
            StartCoroutine(LerpCamToSmallmonkey(from, to, time, isLerpCamToBoss));
        }
    }


    #endregion

    public void SetFightStartPos()
    {
        Debug.Log("SetFightStartPos");
    }

    public bool GetCamDir()
    {
        return mbDir;
    }

    /// <summary>
    /// The yaw is truncated to int, hence pairs like 269/270 and 179/180. A yaw of 179.6 reads as
    /// 179, and with dir true this gives rot 0. Nothing changes if the key is missing. The
    /// dictionary is built in Start, so calling this earlier fails.
    /// </summary>
    public void SetCamDir(bool dir)
    {
        if (mMainCamera == null)
            return;

        if (dir)
        {
            if (mCameraCoefDict.ContainsKey("Back"))
            {
                if ((int)mMainCamera.transform.eulerAngles.y == -90 ||
                   (int)mMainCamera.transform.eulerAngles.y == 270 || (int)mMainCamera.transform.eulerAngles.y == 269)
                {
                    rot = 90;
                }
                else if ((int)mMainCamera.transform.eulerAngles.y == 180 || (int)mMainCamera.transform.eulerAngles.y == 179)
                {
                    rot = 0;
                }
                else if ((int)mMainCamera.transform.eulerAngles.y == 0 || (int)mMainCamera.transform.eulerAngles.y == 359)
                {
                    rot = 180;
                }
                else
                {
                    rot = 270;
                }
                // "Back" removes the offset; "Front" uses the full boss offset.
                boss_displace = 0f;
                SetCameraCoef(mCameraCoefDict["Back"]);
            }

        }
        else
        {
            if (mCameraCoefDict.ContainsKey("Front"))
            {
                if ((int)mMainCamera.transform.eulerAngles.y == 90 || (int)mMainCamera.transform.eulerAngles.y == 89)
                {
                    rot = 270;
                }
                else if ((int)mMainCamera.transform.eulerAngles.y == 269 || (int)mMainCamera.transform.eulerAngles.y == 270)
                {
                    rot = 90;
                }
                else if ((int)mMainCamera.transform.eulerAngles.y == 180 || (int)mMainCamera.transform.eulerAngles.y == 179)
                {
                    rot = 0;
                }
                else
                {
                    rot = 180;
                }
                boss_displace = boss_displace_value;
                SetCameraCoef(mCameraCoefDict["Front"]);
            }

        }
    }

    public Camera GetEffectCamera()
    {
        return mEffectCamera;
    }

    public Vector3 GetCameraPos()
    {
        // Returns this component's own position, not the main camera's.
        return this.transform.position;
    }

    public void SetCameraTarget(Transform target)
    {
    }

    public void ActiveShake(int type)
    {
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Following starts off here, so the first StartCamFollow or setCamFollow(true) launches
        // the loop.
        mbFollow = false;
        mfFollowSpeed = 5.0f;

        mMainCamera = Camera.main;
        // The search includes inactive children.
        _cameraFilter = gameObject.GetComponentInChildren<ColorCorrectionCurves>(true);  // on this camera or its child camera

        mCameraCoefDict = new Dictionary<string, CameraCoef>();
        //初始化数据,获取xml压缩文档
        string xmlString = Resources.Load<TextAsset>("Config/CameraCoef").text;
        XDocument xDocument = XDocument.Parse(xmlString);
        foreach (XElement el in xDocument.Descendants("CameraCoef"))
        {
            CameraCoef ci = new CameraCoef();
            ci.radius = float.Parse(el.Attribute("radius").Value, CultureInfo.InvariantCulture);
            ci.theta = float.Parse(el.Attribute("theta").Value, CultureInfo.InvariantCulture);
            ci.phai = float.Parse(el.Attribute("phai").Value, CultureInfo.InvariantCulture);
            ci.rotX = float.Parse(el.Attribute("rotX").Value, CultureInfo.InvariantCulture);
            ci.rotY = float.Parse(el.Attribute("rotY").Value, CultureInfo.InvariantCulture);
            ci.rotZ = float.Parse(el.Attribute("rotZ").Value, CultureInfo.InvariantCulture);
            ci.cameraRotationType = el.Attribute("isFixedRot").Value.Equals("true") ? CameraRotationType.FixedRot : CameraRotationType.RollRot;
            mCameraCoefDict.Add(el.Attribute("name").Value, ci);
        }

        // Runs after loading so that the coefficients are ready.
        if (showEffect)
        {//执行场景震动
            ShowEffect();
        }
    }

    /// <summary>
    /// Only the spherical values are copied; the rotation fields and rotation type are not applied
    /// here.
    /// </summary>
    void SetCameraCoef(CameraCoef coef)
    {
        radius = coef.radius;
        theta = coef.theta;
        phai = coef.phai;

    }

    [ExecuteInEditMode]
    void Update()
    {
        // Saturation moves by one unit per second, so a full fade from 1 to 0 takes one second.
        // Black-and-white takes priority if both flags are set, and finishing the colour fade
        // hides the child camera.
        if (_beBlackAndWhite)
        {
            _cameraFilter.saturation -= Time.deltaTime;
            if (_cameraFilter.saturation <= 0)
            {
                _cameraFilter.saturation = 0;
                _beBlackAndWhite = false;
            }
        }
        else if (_beMulticolor)
        {
            _cameraFilter.saturation += Time.deltaTime;
            if (_cameraFilter.saturation >= 1)
            {
                _cameraFilter.saturation = 1;
                _beMulticolor = false;
                _childCamera.SetActive(false);
            }
        }
    }

    void ShowEffect()
    {
        StartCoroutine("ShowEffectCoroutine");
    }

    [ExecuteInEditMode]
    IEnumerator ShowEffectCoroutine()
    {
        // Each entry waits for the previous trigger coroutine to finish.
        for (int i = 0; i < coefs.Length; i++)
        {
            yield return StartCoroutine("ExcuteTriggerCoroutine", coefs[i]);
        }
    }

    /// <summary>
    /// With useInput, the object is placed at x = r·sinθ·cosφ, y = r·sinθ·sinφ, z = r·cosθ in
    /// degrees, so r 5, θ 90, φ 0 gives (5,0,0). A parent transform is required for the gizmos.
    /// </summary>
    void OnDrawGizmos()
    {
        if (useInput)
        {
            transform.localPosition = new Vector3(radius * Mathf.Sin(theta / 180 * Mathf.PI) * Mathf.Cos(phai / 180 * Mathf.PI), radius * Mathf.Sin(theta / 180 * Mathf.PI) * Mathf.Sin(phai / 180 * Mathf.PI), radius * Mathf.Cos(theta / 180 * Mathf.PI));
        }
        // Outside play mode the spherical values are derived back from the local position.
        // isFixRotation turns the object to face the parent's origin. Atan limits phai to -90..90.
        if (!Application.isPlaying)
        {
            Vector3 _position = transform.localPosition;
            if (isFixRotation)
            {
                transform.localRotation = Quaternion.LookRotation(-transform.localPosition);
            }

            radius = transform.localPosition.magnitude;
            theta = Mathf.Acos(_position.z / radius) / Mathf.PI * 180;
            phai = Mathf.Atan(_position.y / _position.x) / Mathf.PI * 180;

        }



        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 0.3f);

        Gizmos.color = Color.cyan;
        Gizmos.DrawSphere(transform.parent.position, 0.3f);

        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(transform.parent.position, transform.position);

        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.parent.position, radius);
    }

    public void ExcuteTrigger(CameraEffectTrigger trigger)
    {
        // Stopping by name cancels every running trigger coroutine, including one from
        // ShowEffectCoroutine. The new trigger then saves the partly moved anchor as its restore
        // pose.
        StopCoroutine("ExcuteTriggerCoroutine");
        StartCoroutine("ExcuteTriggerCoroutine", trigger.coef);
    }

    public void VineQteCameral(CameraEffectTriggerCoef coef)
    {

        StopCoroutine("ExcuteTriggerCoroutine");
        StartCoroutine("ExcuteTriggerCoroutine", coef);
    }

    /// <summary>
    /// A reset coef restores the saved anchor pose and weixing. Otherwise it saves them, switches
    /// weixing at once, so halving it doubles the follow rate, and then lerps the anchor over
    /// coef.deltaTime seconds. During that lerp, radius, theta and phai are used as plain local x,
    /// y, z.
    /// </summary>
    IEnumerator ExcuteTriggerCoroutine(CameraEffectTriggerCoef coef)
    {
        //boss回头时震动
        CameraCoef cameraCoef = coef.cameraCoef;
        if (cameraCoef.RestCarmera)
        {
            needShowFarCamera = false;
            mCamViw.transform.localPosition = oldPostion;//原坐标
            mCamViw.transform.localRotation = oldRotation;//原角度
            weixing = oldWeiXing;
        }
        else
        {
            needShowFarCamera = cameraCoef.needRotate;
            //如果你需要执行震动效果
            oldPostion = mCamViw.transform.localPosition;//记录原坐标
            oldRotation = mCamViw.transform.localRotation;//记录原角度
            oldWeiXing = weixing;

            weixing = cameraCoef.weiXing;//这边给数值看起来像放大
            float timeP = 0f;
            Vector3 destPosition = mCamViw.transform.localPosition;
            Quaternion destRotation = mCamViw.transform.localRotation;
            Quaternion toRotation = Quaternion.Euler(new Vector3(cameraCoef.rotX, cameraCoef.rotY, cameraCoef.rotZ));
            while (timeP < 1f)
            {
                mCamViw.transform.localPosition = Vector3.Lerp(destPosition, new Vector3(cameraCoef.radius, cameraCoef.theta, cameraCoef.phai), timeP);
                mCamViw.transform.localRotation = Quaternion.Lerp(destRotation, toRotation, timeP);
                timeP += Time.deltaTime / coef.deltaTime;
                yield return null;
            }


            // While needShowFarCamera is set, FollowCamera leaves rotation alone, so this loop
            // turns the main camera to the anchor's rotation. The flag stays set until a reset
            // trigger.
            if (needShowFarCamera)
            {
                Quaternion targetRotation = mCamViw.transform.rotation;
                float time = 0;

                while (time < coef.deltaTime)
                {
                    time += Time.deltaTime;
                    // Clamping makes the final factor exactly 1, so the camera ends on the target
                    // rotation.
                    if (time > coef.deltaTime)
                    {
                        time = coef.deltaTime;
                    }
                    mMainCamera.transform.rotation = Quaternion.Lerp(mMainCamera.transform.rotation, targetRotation, time / coef.deltaTime);
                    yield return null;
                }

            }
        }



        yield return null;
    }


    public void setCameraFilterBlackAndWhite()
    {
        // Skipped if already grey. Otherwise the fade starts and the child camera is shown; Update
        // hides it again only at the end of the colour fade.
        if (_cameraFilter.saturation == 0)
            return;
        _beBlackAndWhite = true;
        _childCamera.SetActive(true);
    }

    public void setCameraFilterMulticolor()
    {
        if (_cameraFilter.saturation == 1)
            return;
        _beMulticolor = true;
    }

    #region PVP结算相机
    /// <summary>
    /// Ends PVP following the same way as the end flag: mbFollow is cleared without stopping the
    /// follow coroutine, which exits at its next check.
    /// </summary>
    public void PvPoverCam()
    {
        mCamViw.transform.localPosition = PVPcam;
        weixing = PVPweixing;
        mMainCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
        StartCoroutine("PVPover");
        mbFollow = false;
        isPVPReverse180end = false;
    }
    public void StopPvPoverCam()
    {
        StopCoroutine("PVPover");
    }
    /// <summary>
    /// Snaps the camera to the anchor, eases half a second toward a point 3.5 up and 10 back from
    /// the animation manager, and orbits about 50 degrees. Four half-second swings of about 12.5
    /// degrees each, alternately back and forth, then cancel out. Finally weixing returns to 4.
    /// </summary>
    IEnumerator PVPover()
    {
        mCamViw.transform.localPosition = new Vector3(0, 3.5f, -4.5f);
        mMainCamera.transform.position = mCamViw.transform.position;
        mMainCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
        yield return null;
        float t = 0.5f;
        while (t > 0)
        {
            // Subtracting (0,-3.5,10) adds 3.5 to y and takes 10 from z.
            mMainCamera.transform.position = Vector3.Lerp(mMainCamera.transform.position, AnimationMgr.instance.transform.position - new Vector3(0, -3.5f, 10), Time.deltaTime);
            t -= Time.deltaTime;
            yield return null;
        }
        t = 1f;
        while (t > 0)
        {
            mMainCamera.transform.RotateAround(AnimationMgr.instance.transform.position + new Vector3(0, 0, 0), new Vector3(0, 1, 0), 50 * Time.deltaTime);
            t -= Time.deltaTime;
            yield return null;
        }

        t = 0.5f;
        while (t > 0)
        {
            mMainCamera.transform.RotateAround(AnimationMgr.instance.transform.position, new Vector3(0, -1, 0), 25 * Time.deltaTime);
            t -= Time.deltaTime;
            yield return null;
        }
        t = 0.5f;
        while (t > 0)
        {
            mMainCamera.transform.RotateAround(AnimationMgr.instance.transform.position, new Vector3(0, 1, 0), 25 * Time.deltaTime);
            t -= Time.deltaTime;
            yield return null;
        }
        t = 0.5f;
        while (t > 0)
        {
            mMainCamera.transform.RotateAround(AnimationMgr.instance.transform.position, new Vector3(0, -1, 0), 25 * Time.deltaTime);
            t -= Time.deltaTime;
            yield return null;
        }
        t = 0.5f;
        while (t > 0)
        {
            mMainCamera.transform.RotateAround(AnimationMgr.instance.transform.position, new Vector3(0, 1, 0), 25 * Time.deltaTime);
            t -= Time.deltaTime;
            yield return null;
        }
        weixing = 4f;

    }

    #endregion
}
