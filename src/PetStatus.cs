/// <summary>
/// RUN is 0, so a fresh PetStatus field reads RUN; JUMP is 1.
/// </summary>
public enum PetStatus
{
    RUN,
    JUMP,
}
