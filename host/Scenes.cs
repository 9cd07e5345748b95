// The scenes the game's build holds, made in code (Unity's scene files are not here).
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // scene 0: the company logo, which loads scene 1
        Engine.RegisterScene(0, "Logo", () => Engine.Spawn("Logo").AddComponent<CompanyLogo>());
        // scene 1: the main scene: the UI root with UIMgr
        Engine.RegisterScene(1, "Main", () =>
        {
            GameObject root = Engine.Spawn("UI Root");
            root.AddComponent<UIRoot>();
            root.AddComponent<UIMgr>();
            // managers read before anything creates them
            Engine.Spawn("CheckEnv").AddComponent<CheckEnv>();
            Engine.Spawn("ScenePath").AddComponent<ScenePath>();
            Engine.Spawn("Scene/Sound");
            OfflineScene.Build();
            // read by the login and the loading of the player's data
            Engine.Spawn("UseForSDK").AddComponent<UseForSDK>();
            Engine.Spawn("GameClock").AddComponent<GameClock>();
            Engine.Spawn("RequireNetDate").AddComponent<RequireNetDate>();
            Engine.Spawn("MainPlayerController").AddComponent<MainPlayerController>();
            // the money and the bag the shop reads and writes
            Engine.Spawn("ScoreMgr").AddComponent<ScoreMgr>();
        });
    }
}
