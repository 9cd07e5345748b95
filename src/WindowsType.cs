/// <summary>
/// Two values by declaration order: one_button is 0, two_button is 1.
/// </summary>
public enum WindowsType
{
    one_button,
    two_button,
}
