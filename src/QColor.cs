// NGUI colour codes put before chat text
public static class QColor
{
    public const string White = "[ffffff]";
    public const string Yellow = "[ffff00]";
    public const string Red = "[ff0000]";
    public const string Green = "[00ff00]";
    public const string Blue = "[00c0ff]";
    public const string Purple = "[ff00ff]";
}
