/// <summary>
/// Three AI position states, 0 to 2: Static, Plus_RelativePos, Minus_RelativePos.
/// </summary>
public enum AIPlayerStatus
{
    Static,
    Plus_RelativePos,
    Minus_RelativePos,
}
