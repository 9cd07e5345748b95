// boss ids
public enum UIShowBossId
{
    BOSS1 = 1,
    BOSS2 = 2,
    BOSS3 = 3,
    BOSS4 = 4,
}
