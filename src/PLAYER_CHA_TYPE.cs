/// <summary>
/// Two values, PCT_NORMAL (0) and PCT_CHA (1), numbered in declaration order.
/// </summary>
public enum PLAYER_CHA_TYPE
{
    PCT_NORMAL,
    PCT_CHA,
}
