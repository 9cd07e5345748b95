/// <summary>
/// NONE is 0, the default of a fresh field; RUN_TO_JUMP_POS is 1 and JUMP is 2.
/// </summary>
public enum PetJumpStatus
{
    NONE,
    RUN_TO_JUMP_POS,
    JUMP,
}
