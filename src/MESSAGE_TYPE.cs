/// <summary>
/// Four message kinds valued 0 to 3; EMAIL is the default.
/// </summary>
public enum MESSAGE_TYPE
{
    EMAIL,
    CHALLENGE,
    MEILI,
    XiaoZhiTiao,
}
