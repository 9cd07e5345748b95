/// <summary>
/// Four jump phases valued 0 to 3, as plain values, not flags.
/// </summary>
public enum MainPlayerJumpStatus
{
    JUMP_UP,
    DOUBLE_JUMP_UP,
    JUMP_DOWN,
    FALL_DOWN,
}
