/// <summary>
/// Holds shared constants: scene name prefixes for resource loading, local storage keys, button
/// sprite names, ground sizes and a layer name.
/// </summary>
public class GameAttr
{
    //资源加载时文件名拼接前缀
    public const string MainSceneName = "Main";
    public const string UISceneName = "UI";
    public const string LoginSceneName = "Login";

    //本地存储时key值
    public const string RoleListStr = "RoleList";
    public const string RideListStr = "RideList";
    public const string PetListStr = "PetList";
    public const string CoinStr = "Coin";
    public const string VigourStr = "Vigour";
    public const string DiamondStr = "Diamond";
    /// <summary>
    /// Saved data is stored under this exact string, so changing any key here leaves earlier saved
    /// values unreachable.
    /// </summary>
    public const string MaxScoreStr = "MaxSocure";
    public const string CurRoleIdStr = "CurRole";
    public const string CurRideIdStr = "CurRide";
    public const string CurPetIdStr = "CurPet";

    public const string GamePlayPrefabPath = "Prefabs/GamePlay";

    public const string TaskList = "TaskList";

    //UIItem状态释放图片名字
    public const string BuyImageName = "btn-goumai-13";
    public const string UpgradeImageName = "btn-shengji-6";
    public const string ImageUseName = "butt_shiyong_01";           //仓库点击购买/升级
    public const string ImageUsingName = "butt_shiyongzhong_01";    //当前人物为此皮肤
    public const string ImageRestName = "butt_xiuxi_01";    //当前人物不能操作此皮肤
    public const string ImageBuyName = "butt_goumai_01";    //未解锁
    public const string ImageUpgradeName = "butt_shengji_01";       //已解锁待升级
    public const string ImageFullLevelName = "butt_yimanji_01";     //满级

    public const string FriendMessage = "FriendsAdd";
    public const string SignMessage = "SigninStates";
    
    public const float groundItemLength = 1.5f;
    public const float groundHeight = 0.5f;

    public const float ChangeSceneWudiTime = 3f;        //场景切换时，无敌时间

    /// <summary>
    /// Must match a layer name defined in the project's layer settings.
    /// </summary>
    public const string ItemObstacleLayerName = "Item_Obstacle";
}
