/*
 * Shows a seconds countdown above the player's pet and resumes play when it ends. startClock
 * ignores non-positive times, shows the TimePic child and starts clockTimeLogic by name. While the
 * child is active, Update moves it to follow the pet each frame and picks a digit sprite from the
 * remaining count. The coroutine ticks once per second with a sound; at zero it hides the child
 * and tells the player controller, sound manager and camera to resume.
 */
using UnityEngine;
using System.Collections;

public class ClockTime : MonoBehaviour
{

    private GameObject _timeUi;
    private UIButton _countBt;
    private int _remainTime;



    void Awake()
    {
        _timeUi = transform.Find("TimePic").gameObject;
        _countBt = _timeUi.GetComponent<UIButton>();
    }

    public void startClock(int alltime)
    {
        if (alltime <= 0)
            return;
        _remainTime = alltime;

        _timeUi.SetActive(true);
        
        // The coroutine is started by its string name, so StopCoroutine with the same name could
        // end it.
        StartCoroutine("clockTimeLogic");//opp Time logic
    }

    void Update()
    {
        if (_timeUi.activeSelf)
        {
            Transform MineTran = MainPlayerController.Instance.PlayerPet.transform;

            // This object sits at the screen point 1.5 units above the pet, and the digit is drawn
            // 1.15 units above it.
            Vector3 DesPos = MineTran.TransformPoint(new Vector3(0f, 1.5f, 0f));

            this.transform.position = UICamera.currentCamera.WorldToScreenPoint(DesPos);

            DesPos = MineTran.TransformPoint(new Vector3(0f, 1.15f, 0f));
            Vector3 temp = Camera.main.WorldToScreenPoint(DesPos);
            temp.z = 0;
            temp = UICamera.currentCamera.ScreenToWorldPoint(temp);
            temp.z = 0;
            _timeUi.transform.position = temp;
            _timeUi.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            // The count is appended directly, so 3 gives img_shuzi_03 and 10 would give
            // img_shuzi_010.
            _countBt.normalSprite = "img_shuzi_0" + _remainTime;
        }
    }

    IEnumerator clockTimeLogic()
    {
        SoundManager.instance.PlayingSound("Sound_Skill_TimeStopLaunch");
        bool _isCountDown = true;
        while (_isCountDown)
        {
            yield return new WaitForSeconds( 1);
            --_remainTime;
            SoundManager.instance.PlayingSound("Sound_Skill_Ticktock");
            // The loop ends only on exact zero. startClock rejects values below 1, so one run
            // counts down to zero; for example 3 ends after three ticks.
            if (_remainTime == 0)
            {
                _isCountDown = false;
                _timeUi.SetActive(false);
                MainPlayerController.Instance.cancelPetClock();
                SoundManager.instance.resumeMusic();
                CameraPosition.Instance.setCameraFilterMulticolor();
                MainPlayerController.Instance.DynamicItemPlay();//停一猜技能和精灵出动技能
                SoundManager.instance.PlayingSound("Sound_Skill_Chongci");
            }
        }

    }
}
