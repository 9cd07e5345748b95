/// <summary>
/// Two values by declaration order: JinBiTab is 0, ZhuanShiTab is 1.
/// </summary>
public enum ShopTabType
{
    JinBiTab,
    ZhuanShiTab,
}
