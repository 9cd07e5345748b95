/*
 * NGUI widget that shows queued chat messages one at a time: a user name label with a text line
 * beside it in a soft-clipped panel, where the text runs in horizontal scroll mode. Add queues a
 * NodeInfo. OnUpdate runs a three-state machine. STOP builds the child objects on first use and
 * hands the oldest message to two chat lists. INIT_POS sizes and places them from the name's
 * measured size. PLAY waits until the text list has no paragraphs left, then clears the name and
 * returns to STOP. The font, atlas and font size fields are copied into the children only when
 * they are created.
 */
using UnityEngine;

public class UIScrollMessageView : UIWidget
{
    [HideInInspector]
    [SerializeField]
    private Font mTrueTypeFont;
    [HideInInspector]
    [SerializeField]
    private UIFont mFont;
    [HideInInspector]
    [SerializeField]
    private UIAtlas mAtlas;

    private GameObject textObject;
    private UIChatLabel _text;
    private GameObject iconObject;
    private UIChatList icon;
    private GameObject textObject2;
    private UIChatLabel _text2;
    private GameObject iconObject2;
    private UIChatList icon2;
    private GameObject panelObject;
    private UIPanel panel;
    private float startPos;
    private float startPos2;
    private float endPos;
    /// <summary>
    /// Current step of the playback machine; it starts at STOP, the enum's zero value.
    /// </summary>
    protected PlayState state;

    [HideInInspector]
    [SerializeField]
    private int mFontSize = 16;

    /// <summary>
    /// Controls when Add interrupts a message in progress: it does so once at least
    /// paragraphHistory - 1 messages are waiting. With the default 1 the test is size &gt;= 0, so
    /// any Add during playback interrupts it; with 3, only once two are already waiting.
    /// </summary>
    public int paragraphHistory = 1;
    protected BetterList<NodeInfo> mNodeInfos = new BetterList<NodeInfo>();

    public UIAtlas atlas
    {
        get
        {
            return mAtlas;
        }
        set
        {
            // Changing the atlas removes the widget from its panel first. The new atlas only
            // reaches the lists if they are created afterwards, since icon.atlas is set only at
            // creation.
            if (mAtlas != value)
            {
                RemoveFromPanel();
                mAtlas = value;
            }
        }
    }

    public int GetBetterListCount()
    {
        return mNodeInfos.size;
    }

    public void Add(string userName, string text)
    {
        // An interruption clears both lists and returns to STOP, so the next update shows the
        // oldest queued message, not necessarily the one just added.
        if (mNodeInfos.size >= paragraphHistory - 1 && state != PlayState.STOP)
        {
            icon2.Clear();
            state = PlayState.STOP;
            icon.Clear();
        }
        NodeInfo info = new NodeInfo();
        info.userName = userName;
        info.text = text;
        mNodeInfos.Add(info);
    }

    protected override void OnInit()
    {
    }

    public PlayState getState()
    {
        return state;
    }

    public void OnClick()
    {
        // Queues two fixed messages; the "{0}" is shown as written, since nothing formats it.
        Add("userName", "message{0}");
        Add("user", "it's a test");
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        switch (state)
        {
            case PlayState.STOP:
                if (mNodeInfos.size > 0)
                {
                    // textObject is the marker that the children exist; they are built once and
                    // then reused for every message.
                    if (textObject == null)
                    {
                        panelObject = new GameObject();
                        panelObject.name = "panel";
                        panel = panelObject.AddComponent<UIPanel>();
                        panel.clipping = UIDrawCall.Clipping.SoftClip;
                        // The clip panel's depth is set 99 below this widget's, while each label
                        // sits one above the widget and each list two above.
                        panel.depth = depth - 99;
                        panelObject.transform.parent = transform;
                        panelObject.transform.localPosition = Vector3.zero;
                        panelObject.transform.localRotation = Quaternion.identity;
                        panelObject.transform.localScale = Vector3.one;

                        // The first label and list pair, for the name, hangs directly under this
                        // widget and is not clipped.
                        textObject = new GameObject();
                        textObject.name = "text";
                        _text = textObject.AddComponent<UIChatLabel>();
                        _text.SetDimensions(mWidth, mHeight);
                        _text.depth = depth + 1;
                        _text.bitmapFont = mFont;
                        _text.trueTypeFont = mTrueTypeFont;
                        _text.fontSize = mFontSize;
                        textObject.transform.parent = transform;
                        textObject.transform.localPosition = Vector3.zero;
                        textObject.transform.localRotation = Quaternion.identity;
                        textObject.transform.localScale = Vector3.one;

                        iconObject = new GameObject();
                        iconObject.name = "icon";
                        icon = iconObject.AddComponent<UIChatList>();
                        icon.SetDimensions(mWidth, mHeight);
                        icon.depth = depth + 2;
                        icon.textLabel = _text;
                        icon.style = UIChatList.Style.Chat;
                        icon.pivot = UIWidget.Pivot.Bottom;
                        icon.scrollValue = 1f;
                        icon.atlas = atlas;
                        iconObject.transform.parent = transform;
                        iconObject.transform.localPosition = new Vector3(0f, -mHeight / 2, 0f);
                        iconObject.transform.localRotation = Quaternion.identity;
                        iconObject.transform.localScale = Vector3.one;

                        // The second pair, for the message text, hangs under the clip panel, so
                        // only the part inside its clip region is visible.
                        textObject2 = new GameObject();
                        textObject2.name = "text2";
                        _text2 = textObject2.AddComponent<UIChatLabel>();
                        _text2.SetDimensions(mWidth, mHeight);
                        _text2.depth = depth + 1;
                        _text2.bitmapFont = mFont;
                        _text2.trueTypeFont = mTrueTypeFont;
                        _text2.fontSize = mFontSize;
                        textObject2.transform.parent = panelObject.transform;
                        textObject2.transform.localPosition = Vector3.zero;
                        textObject2.transform.localRotation = Quaternion.identity;
                        textObject2.transform.localScale = Vector3.one;

                        iconObject2 = new GameObject();
                        iconObject2.name = "icon2";
                        icon2 = iconObject2.AddComponent<UIChatList>();
                        icon2.SetDimensions(mWidth, mHeight);
                        icon2.depth = depth + 2;
                        icon2.textLabel = _text2;
                        icon2.style = UIChatList.Style.Chat;
                        icon2.pivot = UIWidget.Pivot.Bottom;
                        icon2.scrollValue = 1f;
                        icon2.atlas = atlas;
                        _text2.mHorizontalScrollMode = true;
                        iconObject2.transform.parent = panelObject.transform;
                        iconObject2.transform.localPosition = Vector3.zero;
                        iconObject2.transform.localRotation = Quaternion.identity;
                        iconObject2.transform.localScale = Vector3.one;
                    }

                    // Messages leave in arrival order. The name list gets the user name followed
                    // by a colon, e.g. "user:", and the text list gets the message body; the entry
                    // is then removed from the queue.
                    NodeInfo info = mNodeInfos[0];
                    icon.Add(info.userName, 0, info.userName + ":");
                    icon2.Add(info.userName, 0, info.text);
                    state = PlayState.INIT_POS;
                    mNodeInfos.RemoveAt(0);
                }
                break;
            // Runs on a later update than the one that filled the lists and splits the width using
            // the name's measured size.
            case PlayState.INIT_POS:
                Vector2 nameSize = icon.getTrueSize();
                Vector2 textSize = icon2.getTrueSize();
                // Example with width 400 and a name 80 wide: the panel moves 40 right and clips
                // 320 wide, so it covers -120 to 200 in widget space. The text label's -160 offset
                // puts its centre at -120, the clip's left edge.
                textObject2.transform.localPosition = new Vector3(-(mWidth - nameSize.x) / 2f, -mHeight / 2 + 4, 0f);
                iconObject2.transform.localPosition = new Vector3(0f, -mHeight / 2 + 4, 0f);
                panel.baseClipRegion = new Vector4(0f, 0f, mWidth - nameSize.x, mHeight);
                panelObject.transform.localPosition = new Vector3(nameSize.x / 2f, 0f, 0f);
                // The text list and label shrink to the clipped width, truncated to an int; the
                // name list keeps the full size.
                icon2.SetDimensions((int)(mWidth - nameSize.x), mHeight);
                _text2.SetDimensions((int)(mWidth - nameSize.x), mHeight);
                startPos = mWidth / 2 - nameSize.x / 2f;
                startPos2 = mWidth - nameSize.x / 2f;
                endPos = -mWidth / 2 - nameSize.x;
                state = PlayState.PLAY;
                break;
            case PlayState.PLAY:
                // Playback counts as finished when the scrolling list has no paragraphs left; the
                // name is cleared so the next message starts empty.
                if (icon2.getParaph().size == 0)
                {
                    state = PlayState.STOP;
                    icon.Clear();
                }
                break;
        }
    }

    /// <summary>
    /// One queued message: the sender's name and the text to scroll.
    /// </summary>
    public class NodeInfo
    {
        public string userName;
        public string text;
    }

    public enum PlayState
    {
        STOP = 0,
        INIT_POS = 1,
        PLAY = 2,
    }
}
