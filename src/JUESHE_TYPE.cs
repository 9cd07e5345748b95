/// <summary>
/// Three kinds valued 0 to 2: JUESHE (default), ZUOJI and PET.
/// </summary>
public enum JUESHE_TYPE
{
    JUESHE,
    ZUOJI,
    PET,
}
