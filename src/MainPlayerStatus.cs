// flags; RUN (0) clears them all
[System.Flags]
public enum MainPlayerStatus
{
    RUN = 0,
    JUMP = 1 << 0,
    SLIDE = 1 << 1,
    DOWN = 1 << 2,
    HORIZONTAL_MOVE = 1 << 3,
    TURN_LEFT = 1 << 4,
    TURN_RIGHT = 1 << 5,
    FLY = 1 << 6,
    DEAD = 1 << 7,
}
