/// <summary>
/// Two chat pages: WorldChatPage is 0 and PrivateChatPage is 1.
/// </summary>
public enum ChatPage
{
    WorldChatPage,
    PrivateChatPage,
}
