/// <summary>
/// Four animation states, numbered 0 to 3: RUN, JUMP, SLIDE, DIE.
/// </summary>
public enum AIAnimationState
{
    RUN,
    JUMP,
    SLIDE,
    DIE,
}
