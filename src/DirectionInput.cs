// bit index of TouchController.mLockDirection
public enum DirectionInput
{
    Null = 0,
    Right = 1,
    Up = 2,
    Left = 3,
    SLIDE = 4,
    STOPSLIDE = 5,
}
