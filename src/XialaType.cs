/// <summary>
/// Five values by declaration order, from All at 0 to Me at 4.
/// </summary>
public enum XialaType
{
    All,
    Add_Check,
    Check_Kick,
    Check,
    Me,
}
