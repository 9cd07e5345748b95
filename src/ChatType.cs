/// <summary>
/// Three chat channels valued 0 to 2: ChatWorld, ChatPrivate and ChatLaBa.
/// </summary>
public enum ChatType
{
    ChatWorld,
    ChatPrivate,
    ChatLaBa,
}
