/*
 * Marks the sign-in calendar's day cells from server state. SetState, run once from Start, reads
 * the sign flag from GameMessageMgr and a day count from SignRootNode. It then shows the
 * background of every day up to that count and gives the last of those days the signed look by
 * hiding its label and swapping its sprite. Both flag values draw the same cells, and counts past
 * seven are treated as seven. NewSignSet refreshes only the flag and draws nothing.
 */
using UnityEngine;

public class SignButton : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake. With several buttons in a scene, it points to whichever one awoke last.
    /// </summary>
    public static SignButton instance;
    public enum SignState
    {
        Sign,//签到
        HaveSignIn,//已签到
        NotHaveSign,//未签到
        UnKown,
    }
    public SignState signState;
    public UISprite mHaveSignInSprite;//已签到
    public UISprite mIsActivitySprite;//是否在活动期间
    public UIButton signButton;

    public bool mIsActivity=false;

    public int buttonIndex;
    public int saveState = 0;

    /// <summary>
    /// Set to 0 when the server flag says the player never signed and to 1 when the last sign-in
    /// was made. Any other flag value leaves the previous value in place, which starts at 0.
    /// </summary>
    public int XinsignState; //进来时的标记位

	void Awake () {
        instance = this;
    }

    /// <summary>
    /// SignRootNode.Instance and GameMessageMgr.Instance have to exist by now, because SetState
    /// reads both.
    /// </summary>
    void Start()
    {

        SetState();

    }

    /// <summary>
    /// Only turns cells on or to the signed sprite and never turns them back. Calling it again with
    /// a smaller tempState does not undo cells drawn earlier.
    /// </summary>
    public void SetState()
    {
        int signState = GameMessageMgr.Instance.SignState;
        // Number of days to mark, read from SignRootNode.
        int tempState = SignRootNode.Instance.tempState;
        if (signState == 0)
        {
            //一次都没签过
            XinsignState = 0;
        }
        else if (signState == 1)
        {
            //上一次签到了
            XinsignState = 1;
        }

        // The two cases run identical steps. A value other than 0 or 1 falls to default and
        // changes nothing.
        switch (XinsignState)
        {
            case 1:
                // With tempState 1, only day one's background shows, and day one alone gets the
                // hidden label and the signed sprite.
                if (tempState == 1)
                {
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diyitianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.diyitianSprite.spriteName = "fra_wupindiban_02";
                }
                else if (tempState == 2)
                {
                    // Two days: both backgrounds show, but only day two's label and sprite change.
                    // Day one's label and sprite keep whatever state they already had.
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.diertianSprite.spriteName = "fra_wupindiban_02";
                }
                else if (tempState == 3)
                {
                    // Three days: backgrounds one to three, with day three marked as the newest.
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disantianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disantianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.disantianSprite.spriteName = "fra_wupindiban_02";
                }
                else if (tempState == 4)
                {
                    // Four days: backgrounds one to four, with day four marked.
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disantianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disitianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.disitianSprite.spriteName = "fra_wupindiban_02";
                }
                else if (tempState == 5)
                {
                    // Five days: backgrounds one to five, with day five marked.
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disantianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diwutianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diwutianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.diwutianSprite.spriteName = "fra_wupindiban_02";
                }
                else if (tempState == 6)
                {
                    // Six days: backgrounds one to six, with day six marked.
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disantianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diwutianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diliutianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diliutianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.diliutianSprite.spriteName = "fra_wupindiban_02";
                }
                else if (tempState >= 7)
                {
                    // Seven or more all draw the full week, so a count of 9 looks the same as 7.
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disantianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diwutianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diliutianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diqitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diqitianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.diqitianSprite.spriteName = "fra_wupindiban_02";
                }
                break;
            // Same cell steps as case 1, reached when the flag was 0.
            case 0:
                // A tempState of 0 or below matches no branch and leaves every cell as it was.
                if (tempState == 1)
                {
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diyitianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.diyitianSprite.spriteName = "fra_wupindiban_02";
                }
                else if (tempState == 2)
                {
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.diertianSprite.spriteName = "fra_wupindiban_02";
                }
                else if (tempState == 3)
                {
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disantianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disantianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.disantianSprite.spriteName = "fra_wupindiban_02";
                }
                else if (tempState == 4)
                {
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disantianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disitianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.disitianSprite.spriteName = "fra_wupindiban_02";
                }
                else if (tempState == 5)
                {
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disantianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diwutianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diwutianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.diwutianSprite.spriteName = "fra_wupindiban_02";
                }
                else if (tempState == 6)
                {
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disantianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diwutianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diliutianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diliutianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.diliutianSprite.spriteName = "fra_wupindiban_02";
                }
                else if (tempState >= 7)
                {
                    SignRootNode.Instance.diyitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diertianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disantianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.disitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diwutianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diliutianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diqitianBackgroundSprite.SetActive(true);
                    SignRootNode.Instance.diqitianbianLabel.gameObject.SetActive(false);
                    SignRootNode.Instance.diqitianSprite.spriteName = "fra_wupindiban_02";
                }
                break;
            default:
                break;       
        }
    }

    /// <summary>
    /// Applies the same flag rule as SetState without redrawing, so the cells change only when
    /// SetState runs again.
    /// </summary>
    public void NewSignSet()
    {
        int signState = GameMessageMgr.Instance.SignState;
        int newSign = signxinban.instance.saveSign + 1;
        if (signState == 0)
        {
            //一次都没签过
            XinsignState = 0;
        }
        else if (signState == 1)
        {
            //上一次签到了
            XinsignState = 1;
        }
        
    }

	void Update () {

	}
}
