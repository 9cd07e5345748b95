/// <summary>
/// App states UI = 0 to Pause = 4; AdminTools drops room invites during FIGHTROOM/FIGHTGAMING.
/// </summary>
public enum APPSTATUS
{
    UI = 0,
    GAMING,
    FIGHTROOM,
    FIGHTGAMING,
    Pause,
}
