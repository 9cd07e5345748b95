/// <summary>
/// Two game models: None (0, the default) and JingXiangModel (1).
/// </summary>
public enum GAMEMODEL
{
    None,
    JingXiangModel,
}
