/// <summary>
/// A callback with no arguments or result; NoticeWindowsMap keeps one in mFunction.
/// </summary>
public delegate void NoticeButtonFunc();
