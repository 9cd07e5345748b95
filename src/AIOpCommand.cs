/// <summary>
/// Four AI commands, numbered 0 to 3: turn left, turn right, jump, slide.
/// </summary>
public enum AIOpCommand
{
    TURN_LEFT,
    TURN_RIGHT,
    JUMP,
    SLIDE,
}
