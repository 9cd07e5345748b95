// 0: the wings
public enum OpenFly
{
    BambooCopter = 1,
}
