/// <summary>
/// Two animation kinds: MoveTo (0) and ScaleTo (1).
/// </summary>
public enum AnimationType
{
    MoveTo,
    ScaleTo,
}
