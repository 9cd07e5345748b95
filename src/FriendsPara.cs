/*
 * Switches the friends panel between tabs by toggling scroll views and optional extra buttons, and
 * keeps the current tab in iShowingIndex.
 */
using UnityEngine;

public class FriendsPara : MonoBehaviour {

    [HideInInspector]
    public int iShowingIndex;

    public GameObject[] Tab;
    public GameObject[] ElseBtn;
    public GameObject[] ScrollView;

    public void Start()
    {
    }

    /// <summary>
    /// Uses the old index before overwriting it, and ElseBtn entries may be null. Passing the
    /// current index leaves its view active, since it is hidden and then shown again.
    /// </summary>
    public void HideAndShowBtn(int iChangingIndex)
    {
        GameObject TabLarge = Tab[iShowingIndex] as GameObject;
        TabLarge.GetComponent<ClickTab>().RevertScale();

        ScrollView[iShowingIndex].SetActive(false);
        ScrollView[iChangingIndex].SetActive(true);
        if (ElseBtn[iShowingIndex] != null)
        {
            ElseBtn[iShowingIndex].SetActive(false);
        }
        if (ElseBtn[iChangingIndex] != null)
        {
            ElseBtn[iChangingIndex].SetActive(true);
        }

        iShowingIndex = iChangingIndex;
    }
}
