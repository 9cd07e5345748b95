/*
 * Shows the items of the latest prize or code reply held in ActivityNetNew's award data. Each time
 * the panel is enabled it hides every icon slot, fills the first count slots with an item icon and
 * an "X" count label, then moves the six named icon fields into a one-row or two-row layout chosen
 * by count. If a code redemption is pending, the code-specific parts are shown and the shared flag
 * is cleared. The award button only hides the panel again.
 */
using UnityEngine;

public class ActivityAwardShow : MonoBehaviour
{
    public UIButton _btnAward;

    /// <summary>
    /// Parallel to _labelCounts: slot i shows item i of the award data, and label i shows its
    /// count.
    /// </summary>
    public UISprite[] _spriteAwardIcons;
    public UILabel[] _labelCounts;

    /// <summary>
    /// These are separate references from the array entries and are only moved by OnEnable's layout
    /// switch.
    /// </summary>
    public UISprite _spriteAwardIcon1;
    public UISprite _spriteAwardIcon2;
    public UISprite _spriteAwardIcon3;
    public UISprite _spriteAwardIcon4;
    public UISprite _spriteAwardIcon5;
    public UISprite _spriteAwardIcon6;

    public UILabel _labelConut1;
    public UILabel _labelCount2;
    public UILabel _labelCount3;
    public UILabel _labelCount4;
    public UILabel _labelCount5;
    public UILabel _labelCount6;

    public UISprite _spriteCDKeyShow;
    public GameObject _gameObjectCDKAwardGet;

    void OnEnable()
    {
        // Hidden by default, so an ordinary prize never shows it; only the code branch at the end
        // turns it back on.
        _gameObjectCDKAwardGet.SetActive(false);

        // Assigning onClick replaces any earlier handler, so enabling the panel again never stacks
        // duplicate GetAward calls.
        UIEventListener.Get(this._btnAward.gameObject).onClick = GetAward;

        int count = ActivityNetNew.Instance._activityAwardData._counts.Count;
       
        // Every slot is hidden first, so slots left over from a larger earlier award do not stay
        // visible.
        for (int i=0;i<_spriteAwardIcons.Length;i++)
        {
            _spriteAwardIcons[i].gameObject.SetActive(false);
        }

		// The loop count comes from _counts, and item ids are read at the same index, so the two
		// lists are expected to line up.
		for (int i = 0; i < count; i++)
		{
			_spriteAwardIcons[i].gameObject.SetActive(true);
            ALLGameTables.ReadAllTables.Instance.ChangeIconAtlasAndNameById(_spriteAwardIcons[i], ActivityNetNew.Instance._activityAwardData._itemsIds[i]);
			// For example, a count of 10 shows as "X10".
			_labelCounts[i].text = "X" + ActivityNetNew.Instance._activityAwardData._counts[i];
		}

        // Up to three items sit in one row at y 36. Four to six items use a top row of three at y
        // 90, with the rest at y -36. A count of 0 or above 6 leaves the positions as they were.
        if (count == 1)
        {
            _spriteAwardIcon1.gameObject.transform.localPosition = new Vector3(6, 36, 0);
        }
        else if (count == 2)
        {
            _spriteAwardIcon1.gameObject.transform.localPosition = new Vector3(-75, 36, 0);
            _spriteAwardIcon2.gameObject.transform.localPosition = new Vector3(69, 36, 0);
        }
        else if (count == 3)
        {
            _spriteAwardIcon1.gameObject.transform.localPosition = new Vector3(-127, 36, 0);
            _spriteAwardIcon2.gameObject.transform.localPosition = new Vector3(6, 36, 0);
            _spriteAwardIcon3.gameObject.transform.localPosition = new Vector3(133, 36, 0);
        }
        else if (count == 4)
        {
            _spriteAwardIcon1.gameObject.transform.localPosition = new Vector3(-127, 90, 0);
            _spriteAwardIcon2.gameObject.transform.localPosition = new Vector3(6, 90, 0);
            _spriteAwardIcon3.gameObject.transform.localPosition = new Vector3(134, 90, 0);
            _spriteAwardIcon4.gameObject.transform.localPosition = new Vector3(6, -36, 0);
        }
        else if (count == 5)
        {
            _spriteAwardIcon1.gameObject.transform.localPosition = new Vector3(-127, 90, 0);
            _spriteAwardIcon2.gameObject.transform.localPosition = new Vector3(6, 90, 0);
            _spriteAwardIcon3.gameObject.transform.localPosition = new Vector3(134, 90, 0);
            _spriteAwardIcon4.gameObject.transform.localPosition = new Vector3(-66, -36, 0);
            _spriteAwardIcon5.gameObject.transform.localPosition = new Vector3(80, -36, 0);
        }
        else if (count == 6)
        {
            _spriteAwardIcon1.gameObject.transform.localPosition = new Vector3(-127, 90, 0);
            _spriteAwardIcon2.gameObject.transform.localPosition = new Vector3(6, 90, 0);
            _spriteAwardIcon3.gameObject.transform.localPosition = new Vector3(134, 90, 0);
            _spriteAwardIcon4.gameObject.transform.localPosition = new Vector3(-127, -36, 0);
            _spriteAwardIcon5.gameObject.transform.localPosition = new Vector3(6, -36, 0);
            _spriteAwardIcon6.gameObject.transform.localPosition = new Vector3(134, -36, 0);
        }
        // ActivityCDKey sets this flag before sending a code. Clearing it here keeps a later prize
        // claim from showing the code parts.
        if (ActivityNetNew.Instance._isCDKeyAward)
        {
            _gameObjectCDKAwardGet.SetActive(true);
            ActivityNetNew.Instance._isCDKeyAward = false;
            _spriteCDKeyShow.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The button only hides the panel; the next OnEnable rebuilds all slots and the layout.
    /// </summary>
    void GetAward(GameObject button)
    {
        this.gameObject.SetActive(false);
    }
}
