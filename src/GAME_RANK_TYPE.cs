/// <summary>
/// Four rank point kinds valued 0 to 3; FengShu_RANK_POINT is the default.
/// </summary>
public enum GAME_RANK_TYPE
{
    FengShu_RANK_POINT,
    MeiLi_RANK_POINT,
    CaiFu_RANK_POINT,
    HaoYou_RANK_POINT,
}
