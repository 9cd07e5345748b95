// lane index
public enum RoadPosition
{
    Left = 0,
    Middle = 1,
    Right = 2,
}
