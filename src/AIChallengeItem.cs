/*
 * Shows one challenge entry's nickname and best score, keeps the data it was given, and on click
 * starts an AI challenge against that entry's user id.
 */
using UnityEngine;

public class AIChallengeItem : MonoBehaviour
{
    public UISprite headIcon;
    public UILabel nickName;
    public UILabel score;
    public UILabel rank;

    private AIChallengeItemData mChallengeItemData;

    public AIChallengeItemData ItemData
    {
        get { return mChallengeItemData; }
    }

    public void SetItem(AIChallengeItemData itemData)
    {
        mChallengeItemData = itemData;

        nickName.text = itemData.NickName;
        score.text = itemData.MaxScore.ToString();
    }

    public void OnClick()
    {
        Helper.StartAIChallange(mChallengeItemData.UserId);
    }

}
