/*
 * Fades the UITexture on the GameObject field named the. SetStart shows it opaque at local z 600
 * and activates ItemResource's DiPan and DiPanTeXiao 0.2 seconds later. Update then lowers alpha
 * by 0.3 every half second and hides the object once alpha reaches zero.
 */
using UnityEngine;
using System.Collections;

public class AlphaGradient : MonoBehaviour {
    public static AlphaGradient instance;

    public GameObject the;
    private float time;

    void Awake()
    {
        instance = this;
    }

    void Start ()
    {
        the.SetActive(false);
	}

    void Update()
    {
        time += Time.deltaTime;
        // Starting from alpha 1, the steps give 0.7, 0.4, 0.1 and -0.2, so the object hides on the
        // fourth step.
        if (time >= 0.5f)
        {
            the.GetComponent<UITexture>().alpha -= 0.3f;
            time = 0;
        }

        if (the.GetComponent<UITexture>().alpha <= 0)
        {
            the.SetActive(false);
        }
    }

    public void SetStart()
    {
        the.SetActive(true);
        the.GetComponent<UITexture>().alpha = 1;
        the.transform.localPosition = new Vector3(0, 0, 600);
        StartCoroutine("AfterDipan");
    }

    IEnumerator AfterDipan()
    {
        yield return new WaitForSeconds(0.2f);
        ItemResource.Instance.DiPan.SetActive(true);
        ItemResource.Instance.DiPanTeXiao.SetActive(true);
    }
}
