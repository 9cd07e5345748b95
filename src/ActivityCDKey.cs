/*
 * Code entry dialog. OK sends the code to the server as a useCode request and shows the loading
 * indicator. Cancel clears the fields and hides the dialog. ShowGetFail shows the server's error
 * text when ActivityControlNew reports a nonzero result.
 */
using UnityEngine;

public class ActivityCDKey : MonoBehaviour
{
    public UILabel _labelCDKey;

    public UIButton _btnOk;
    public UIButton _btnCancel;

	public UIInput _input;
	public UILabel _labelGetError;

    void Start()
    {
        this._labelCDKey.text = string.Empty;
        this._input.value = string.Empty;
		this._labelGetError.gameObject.SetActive(false);

        UIEventListener.Get(this._btnOk.gameObject).onClick = ButtonOkOnclick;
        UIEventListener.Get(this._btnCancel.gameObject).onClick = ButtonCancelOnClick;
    }

    void ButtonOkOnclick(GameObject button)
    {
        SendMsg();
    }

    void ButtonCancelOnClick(GameObject button)
    {
        this._labelCDKey.text = string.Empty;
        this._input.value = string.Empty;

        ActivityNetNew.Instance._isCDKeyAward = false;
        this._labelGetError.gameObject.SetActive(false);

        this.gameObject.SetActive(false);
    }

    void SendMsg()
    {
        // Set before sending so that ActivityAwardShow shows its code-specific parts when the
        // reward panel opens.
        ActivityNetNew.Instance._isCDKeyAward = true;
		this._labelGetError.gameObject.SetActive(false);

        JSONObject obj2 = new JSONObject();
        // The code sent is the label's text, not _input.value.
        obj2.AddField("code", this._labelCDKey.text);
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.activity.useCode", obj2);
		UIMgr.Instance.ShowNetLoading();
    }

	public void ShowGetFail()
	{
		this._labelGetError.gameObject.SetActive(true);
		// Filled by the award reply parser from its info field whenever the result is nonzero.
		this._labelGetError.text = ActivityNetNew.Instance._activityAwardData._keyIsNotRight;
	}
}
