/// <summary>
/// Three game states valued 0 to 2; NotReady is the default.
/// </summary>
public enum GAMESTATE
{
    NotReady,
    Ready,
    Gaming,
}
