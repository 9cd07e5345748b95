/// <summary>
/// Two values, HuanZhuang (0) and JiaoSelect (1), numbered in declaration order.
/// </summary>
public enum PageType
{
    HuanZhuang,
    JiaoSelect,
}
