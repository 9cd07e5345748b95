/// <summary>
/// Two camera rotation modes: FixedRot is 0 and RollRot is 1.
/// </summary>
public enum CameraRotationType
{
    FixedRot,
    RollRot,
}
