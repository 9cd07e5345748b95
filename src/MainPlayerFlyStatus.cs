/// <summary>
/// Four fly phases valued 0 to 3; FLY_UP_PREV is the default.
/// </summary>
public enum MainPlayerFlyStatus
{
    FLY_UP_PREV,
    FLY_UP,
    FLYING,
    FLY_DOWN,
}
