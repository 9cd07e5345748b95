/// <summary>
/// Three boss states with default values Front 0, Back 1 and ChangingSide 2.
/// </summary>
public enum BossState
{
    Front,
    Back,
    ChangingSide,
}
