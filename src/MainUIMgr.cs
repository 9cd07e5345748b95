/*
 * Keeps the score and coin totals and mirrors them to optional labels. OnEnable zeroes both,
 * starts a loop that adds one to the score per second and sizes the health dots from the current
 * role's BloodValue. Awake publishes this object as Instance.
 */
using UnityEngine;
using System.Collections;

public class MainUIMgr : MonoBehaviour
{

    public static MainUIMgr Instance;

    //unity3D面板分数
    public UILabel scoreLabel;
    //unity3D面板金币数
    public UILabel coinLabel;

    public DotValueControl dotValueControl;

    private int _score;
    private int _coin;


    public int Score
    {
        get { return _score; }
        set{
            _score=value;
            if (scoreLabel != null)
            {
                // Labels are optional; when a label is null, only the backing value changes.
                scoreLabel.text = value + "";
            }
           
        }
    }

    public int Coin
    {
        get { return _coin; }
        set {
            _coin = value;
            if (coinLabel != null)
            {
                coinLabel.text = value + "";
            }
        }
    }

	void Awake ()
	{
        Instance = this;
	}

    void OnEnable()
    {
        // Writing the fields directly skips the labels. The coroutine below runs up to its first
        // yield right away, so the score label shows 1 at once.
        _score = 0;
        _coin = 0;
        StartCoroutine(UpdateAction());
        //剩余血量值
        dotValueControl.TotalValue = RoleModelMgr.Instance.CurrentRoleProp.BloodValue;
    }

    void OnDisable()
    {
        // Stops the scoring loop, which restarts from zero on the next enable.
        StopAllCoroutines(); 
    }

    //每隔一秒加1分
    IEnumerator UpdateAction()
    {
        while (true)
        {
            Score += 1;
            yield return new WaitForSeconds(1f);
        }
    }

    void OnStartGame()
    {
        // Goes through the properties, so the labels are refreshed too.
        Score = 0;
        Coin = 0;
    }
    
}
