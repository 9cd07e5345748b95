/// <summary>
/// Two item kinds with default values: NormalItem is 0 and StarStone is 1.
/// </summary>
public enum BossItemType
{
    NormalItem,
    StarStone,
}
