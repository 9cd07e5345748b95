// the type column of the map list file (MapRead)
public enum MAP_DATA_TYPE
{
    MAP_START = 0,
    MAP_LEVEL_1 = 1,
    MAP_LEVEL_2 = 2,
    MAP_LEVEL_3 = 3,
}
