// UI is 0: the rolling obstacles test GetGameStatus() != 0
public enum APPSTATUS
{
    UI = 0,
    GAMING,
    FIGHTROOM,
    FIGHTGAMING,
}
