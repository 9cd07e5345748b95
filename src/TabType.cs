// ranking tabs, = GameMessageMgr._rankIUTabIndex
public enum TabType
{
    ScoreTab = 0,
    MeiLiTab = 1,
    CaiFuTab = 2,
    HaoYouTab = 3,
}
