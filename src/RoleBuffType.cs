/// <summary>
/// Declares no named values, so any value it holds is unnamed.
/// </summary>
public enum RoleBuffType
{
}
