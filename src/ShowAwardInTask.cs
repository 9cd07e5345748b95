/*
 * On Start, shows or hides panel_showAward to match eggAnimationControl.Instance.canShowAward.
 * This happens only once, so later changes to the flag are not applied. A null panel is skipped.
 */
using UnityEngine;

public class ShowAwardInTask : MonoBehaviour
{
    public GameObject panel_showAward;
    public ShowAwardInTask()
    {
    }

    // Use this for initialization
    void Start()
    {
        if (eggAnimationControl.Instance.canShowAward) {
            if (panel_showAward != null){
                panel_showAward.SetActive(true);
            }
        } else {
            if (panel_showAward != null){
                panel_showAward.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {

    }
}
