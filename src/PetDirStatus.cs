/// <summary>
/// A single value, HORIZONTAL, which is 0 and so also the default.
/// </summary>
public enum PetDirStatus
{
    HORIZONTAL,
}
