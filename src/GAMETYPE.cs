// the two PVE modes come first: (int)m_GameType < 2 shows the MainItemTime timers; NORMAL (0) is the default
public enum GAMETYPE
{
    NORMAL = 0,
    AICHALLENGE = 1,
    SPEED_MODE,
    ITEM_MODE,
    NewComerGuide,
    NONE,
    NORMAL_MODE = NORMAL,
    CLASSICS_MODE = NORMAL,
}
