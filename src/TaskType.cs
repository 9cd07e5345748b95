/// <summary>
/// Six values numbered 0 to 5 in order, from item to expend.
/// </summary>
public enum TaskType
{
    item,
    score,
    coin,
    chanllenge,
    newSocre,
    expend,
}
