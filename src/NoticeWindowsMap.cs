/// <summary>
/// Pairs a text with a NoticeButtonFunc callback and a WindowsType value.
/// </summary>
public class NoticeWindowsMap
{
    public string mText;
    public NoticeButtonFunc mFunction;
    public WindowsType mWindowsType;
}
