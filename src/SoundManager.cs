/*
 * Plays game audio through a singleton: named one-shot effects looked up in an inspector list, a
 * background-music source, and a rising coin-pickup chime spread over five sources. Every play
 * path first checks a flag on GameMessageMgr.Instance, so turning a flag off blocks new sounds of
 * that kind. Awake must run before other scripts use instance, and Start begins the music after a
 * short delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    [System.Serializable]
    public class SoundGroup
    {
        public string soundName;
        public AudioClip audioClip;
    }
    public List<SoundGroup> sound_List = new List<SoundGroup>();

    public AudioSource bgmSound;
    public AudioSource _newCuideEffect;

    /// <summary>
    /// Set in Awake; if several SoundManager objects wake, the last one replaces the earlier ones.
    /// </summary>
    public static SoundManager instance;
    /// <summary>
    /// Seconds left in the current coin chain; SoundDelay counts it down to zero, and each pickup
    /// made while it is above zero refills it.
    /// </summary>
    private float m_CoinDelay;
    private int m_CoinStep;
    public AudioSource C1;
    public AudioSource C2;
    public AudioSource C3;
    public AudioSource C4;
    public AudioSource C5;

    public bool mSoundEffect = true;
    public bool _musicOn = true;

    // Use this for initialization
    public void Awake()
    {
        instance = this;
        m_CoinDelay = 0;
        m_CoinStep = 0;
    }

    public void Start()
    {

        StartCoroutine(StartBGM());
    }

    public void SetMusicVolum(float volum)
    {
        bgmSound.volume = volum;
    }

    public void stopAllMusic()
    {
        bgmSound.Stop();
    }
    public void resumeMusic()
    {
        if (GameMessageMgr.Instance.mIsPlayMusic == true)
        {
            bgmSound.Play();
        }
    }

    public void PlayingSoundForNewGuide(string _soundName)
    {
    }

    public void PlayingSoundStopForNewGuide()
    {

        _newCuideEffect.Stop();
    }

    public void PlayingSound(string _soundName)
    {
        int index = FindSound(_soundName);
        // FindSound returns 0 when no name matches, so an unknown name plays the first entry's
        // clip; on an empty list 0 is not below Count and nothing plays.
        if (index < sound_List.Count)
        {
            PlaySoundByAudioClip(sound_List[index].audioClip);
        }
    }

    public void PlaySoundByAudioClip(AudioClip sound)
    {
        if (GameMessageMgr.Instance.mIsPlaySoundEffect == false)
        {
            return;
        }
        // Plays the clip once at the camera position on a temporary source that Unity removes when
        // the clip ends.
        AudioSource.PlayClipAtPoint(sound, CameraPosition.Instance.GetCameraPos());
    }

    private int FindSound(string _soundName)
    {
        int temp = 0;

        for (int i = 0; i < sound_List.Count; i++)
        {
            if (sound_List[i].soundName == _soundName)
            {
                temp = i;
                break;
            }
        }

        return temp;

    }

    public void ManageBGM()
    {
        StartCoroutine(StartBGM());
    }

    private IEnumerator StartBGM()
    {
        // Playback starts 0.3 s after the call, and only if music is enabled at that moment rather
        // than when the call was made.
        yield return new WaitForSeconds(0.3f);
        if (GameMessageMgr.Instance.mIsPlayMusic == true)
        {
            bgmSound.Play();
        }
    }

    public void changeBGM(string url)
    {
        AudioClip tAudioClip = Resources.Load(url) as AudioClip;
        bgmSound.clip = tAudioClip;
        if (GameMessageMgr.Instance.mIsPlayMusic == true)
        {
            bgmSound.Play();
        }

    }

    private IEnumerator SoundDelay()
    {
        while (m_CoinDelay > 0f)
        {
            m_CoinDelay = m_CoinDelay - Time.deltaTime;
            yield return 0;
        }
        m_CoinDelay = 0f;
        yield return 0;
    }

    public void StartEatCoin()
    {
        if (GameMessageMgr.Instance.mIsPlaySoundEffect == false)
        {
            return;
        }
        // Pickups less than 0.3 s apart form a chain: the first sets the delay to 0.3, starts
        // SoundDelay and plays C1; each next pickup inside the window refills 0.3 and steps to C2,
        // C3, C4, then C5 for every later one until a 0.3 s gap ends the chain.
        if (m_CoinDelay > 0f)
        {
            m_CoinDelay = 0.3f;
            if (m_CoinStep < 4)
            {
                m_CoinStep++;
            }
        }
        else
        {
            m_CoinDelay = 0.3f;
            // Started only when no chain is running, so a single coroutine counts down while later
            // pickups just refill m_CoinDelay.
            StartCoroutine(SoundDelay());
            m_CoinStep = 0;
        }
        switch (m_CoinStep)
        {
            case 0:
                C1.Play();
                break;
            case 1:
                C2.Play();
                break;
            case 2:
                C3.Play();
                break;
            case 3:
                C4.Play();
                break;
            case 4:
                C5.Play();
                break;
            case 5:
                C1.Play();
                break;
        }
    }
}
