// passed as the level of a bought role
public enum LERoleShowType
{
    RoleBuy = 1,
}
