/*
 * Holds one friend entry's values. The private parameterless constructor stops outside code from
 * creating an item without values.
 */
using UnityEngine;

internal class MessageItem
{
	public int FriendsId;		//编号
	public int iAvatarId;
	public string FriendsName;
	public int    iScore;
	public int    iTime;
	public int iVip;
	public int ilever;
	public int iTouxiang;
	public int isend;//是否送过
	private MessageItem()
	{
		FriendsId   = 0;
		iAvatarId = 0;
		FriendsName = string.Empty;
		iScore      =  0;
	}
	
	public MessageItem(int friendId, int avatarId, string name, int score,int vip,int time,int lever,int touxiang)
	{
		FriendsId = friendId;
		iAvatarId = avatarId;
		FriendsName = name;
		iScore      = score;
		iTime       =  time;
		iVip = vip;
		ilever = lever;
		iTouxiang = touxiang;
	}
	
	/// <summary>
	/// This shorter form leaves iTime, ilever and iTouxiang at 0; no constructor sets isend.
	/// </summary>
	public MessageItem(int friendId, int avatarId, string name, int score,int vip)
	{
		FriendsId = friendId;
		iAvatarId = avatarId;
		FriendsName = name;
		iScore      = score;
		iVip = vip;
	}
}
