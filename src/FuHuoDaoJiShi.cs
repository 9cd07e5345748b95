/*
 * Runs a countdown by showing one image from timeSprites at a time, starting at the last index
 * when enabled. When the game is not paused, a coroutine steps down one image per WaitForSeconds
 * interval, then hides the images and calls Helper.OnPlayerFuHuo. When paused, Update counts real
 * time since enable instead; after three seconds it clears the pause, calls Helper.OnContinueGame
 * and deactivates this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class FuHuoDaoJiShi : MonoBehaviour
{

    public Image[] timeSprites;
    public Image BaseSprite;
    private int _seconds;
    private float mOldTimeScale;
    private float _oldRealTimeSinceStartUp;

    void OnEnable()
    {
        _oldRealTimeSinceStartUp = Time.realtimeSinceStartup;
        // The countdown starts at the highest index, and every lower image is hidden so only that
        // one is shown.
        _seconds = timeSprites.Length - 1;

        BaseSprite.enabled = true;
        timeSprites[_seconds].enabled = true;

        for (int i = 0; i < _seconds; ++i )
        {
            timeSprites[i].enabled = false;
        }
        if (Helper.Instance._isPause == false)
        {
            StartCoroutine(DaoJiShiCoroutine());
        }
    }

    void Update()
    {
        if (Helper.Instance._isPause)
        {
            // Whole real seconds since enable; realtimeSinceStartup keeps advancing whatever the
            // time scale. The indexes 3 - s and 2 - s step from the start image only when
            // timeSprites has four entries: at 1 second it hides index 2 and shows 1, and at 2
            // seconds it hides 1 and shows 0.
            _seconds = (int)Time.realtimeSinceStartup - (int)_oldRealTimeSinceStartUp;
            if (_seconds >= 3)
            {
                timeSprites[0].enabled = false;
                Helper.Instance._isPause = false;
                Helper.OnContinueGame();
                gameObject.SetActive(false);
            }
            else if (_seconds > 0)
            {
                timeSprites[3 - _seconds].enabled = false;
                timeSprites[2 - _seconds].enabled = true;
            }
        }
    }

    IEnumerator DaoJiShiCoroutine()
    {

        // Example with four images: indexes 3 to 2, 2 to 1 and 1 to 0 over three waits, then a
        // final wait before the callback.
        while (_seconds > 0)
        {
            yield return new WaitForSeconds(1);
            timeSprites[_seconds].enabled = false;
            timeSprites[_seconds - 1].enabled = true;
            _seconds--;
        }
        yield return new WaitForSeconds(1);
        timeSprites[0].enabled = false;
        BaseSprite.enabled = false;
        Helper.OnPlayerFuHuo();
    }
}
