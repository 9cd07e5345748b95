/*
 * A cloud overlay for scene changes that fades its UITexture in fast, then out slowly, and then
 * deactivates itself. Instance is set in Awake, and the object starts hidden.
 */
using UnityEngine;

public class CloudTest : MonoBehaviour {

	// Use this for initialization
    public CloudTest()
    {

    }
    public static CloudTest Instance;
    bool mIsShowIn = false;
    bool mIsShowOut = false;
    float alpha = 1.0f;
    void Awake()
    {
        Instance = this;
    }
	void Start () {
        transform.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        // Fading in adds 10 × deltaTime per frame, so going from 0 to 1 takes about 0.1 s. Once it
        // reaches 1, it switches straight to fading out.
        if (mIsShowIn)
        {
            if (alpha < 1.0f)
            {
                alpha += Time.deltaTime * 10;
                GetComponent<UITexture>().alpha = alpha;
            }
            else
            {
                mIsShowIn = false;
                mIsShowOut = true;
            }
        }

        // Fading out subtracts 2 × deltaTime per frame, so going from 1 to 0 takes about 0.5 s.
        if (mIsShowOut)
        {
            if (alpha > 0.0f)
            {
                alpha -= Time.deltaTime * 2;
                GetComponent<UITexture>().alpha = alpha;
            }
            else
            {
                mIsShowOut = false;
                transform.gameObject.SetActive(false);
            }
        }
	}

    /// <summary>
    /// Shows the overlay fully opaque at once, with no fade; exitLoadScene then starts the
    /// fade-out.
    /// </summary>
    public void loadScene()
    {
        transform.gameObject.SetActive(true);
        GetComponent<UITexture>().alpha = 1.0f;
        alpha = 1.0f;
    }

    public void exitLoadScene()
    {
        mIsShowOut = true;
    }

    public void StartEnterCloud()
    {
        transform.gameObject.SetActive(true);
        alpha = 0.0f;
        GetComponent<UITexture>().alpha = alpha;
        mIsShowIn = true;
    }
}
