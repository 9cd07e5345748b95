/*
 * One private message as ChatData, ChatStore (message.json) and ChatNet keep it. type is 1 for a
 * message the player sent and 0 for one received. A new message takes the next running index from
 * ChatData; the empty constructor is for JSonTable, which fills the fields from the file.
 */

public class Msg
{
	public int index;
	public string time;
	public string text;
	public int type;

	public Msg ()
	{
	}

	public Msg (string time, string text, int type)
	{
		this.index = ChatData.Instance().getCurMsgIndex();
		this.time = time;
		this.text = text;
		this.type = type;
	}
}
