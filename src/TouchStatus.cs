/// <summary>
/// Five values by declaration order, from NotTouch at 0 to TouchNil at 4.
/// </summary>
public enum TouchStatus
{
    NotTouch,
    TouchBegin,
    Touching,
    TouchEnd,
    TouchNil,
}
