// the ride kind 1..3 (MainPlayerController)
public enum RIDETYPE
{
    NONE = 0,
    NORMAL = 1,
    MOTO = 2,
    AUTOCAR = 3,
}
