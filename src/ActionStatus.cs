/// <summary>
/// Three action states numbered 0 to 2: None, Ing and Pause.
/// </summary>
public enum ActionStatus
{
    None,
    Ing,
    Pause,
}
