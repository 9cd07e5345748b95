/// <summary>
/// Flags with one bit each, so limited actions combine: LEFT|RIGHT is 6.
/// </summary>
[System.Flags]
public enum MainPlayerLimitActionStatus
{
    DOUBLE_JUMP = 1 << 0,
    LEFT = 1 << 1,
    RIGHT = 1 << 2,
}
