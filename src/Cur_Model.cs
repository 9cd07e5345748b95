/// <summary>
/// Four modes: pve is explicitly 0, then pvp 1, pvehelp 2 and pvphelp 3.
/// </summary>
public enum Cur_Model
{
    pve = 0,
    pvp,
    pvehelp,
    pvphelp,
}
