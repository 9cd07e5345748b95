// set on each scene block by SceneMode.map_type
public enum MAP_NODE_TYPE
{
    MNT_ZHI,
    MNT_CHA,
    MNT_WAN,
    MNT_TANTAN,
    MNT_QQ,
    Swimming,
}
