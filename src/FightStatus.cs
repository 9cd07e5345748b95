/// <summary>
/// Three fight states: None (0, the default), ING and Separate.
/// </summary>
public enum FightStatus
{
    None,
    ING,
    Separate,
}
