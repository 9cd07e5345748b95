/// <summary>
/// Five values numbered 0 to 4 in order; ROAD_NORMAL, being 0, is the default.
/// </summary>
public enum ROAD_TYPE
{
    ROAD_NORMAL,
    ROAD_CLOUD,
    ROAD_FLY,
    ROAD_SINK,
    ROAD_VINE,
}
