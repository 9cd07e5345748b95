/// <summary>
/// Flags enum of AI action bits; RUN is bit 0, value 1.
/// </summary>
[System.Flags]
public enum AIActionStatus
{
    RUN = 1 << 0,
}
