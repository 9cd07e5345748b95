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
            Engine.Spawn("Scene/Sound");
            OfflineScene.Build();
            RunWorld();
            // read by the login and the loading of the player's data (MainPlayerController and ScoreMgr: RunWorld)
            Engine.Spawn("UseForSDK").AddComponent<UseForSDK>();
            Engine.Spawn("GameClock").AddComponent<GameClock>();
            Engine.Spawn("RequireNetDate").AddComponent<RequireNetDate>();
            // the task pushes (updateTask) have their handlers from the start
            Engine.Spawn("ResponseNet").AddComponent<ResponseNet>();
        });
    }

    // the run's world in scene 1, and the managers read before anything creates them: the path with the player
    // on it, the camera, and the run's managers
    static void RunWorld()
    {
        foreach (string name in new[] { "CheckEnv", "Helper", "ScenePath", "MapCreator", "ScoreMgr", "EffectMgr", "SkillEffectMgr", "BossLoader", "TouchController", "ItemResource", "AlphaGradient" })
            Engine.Spawn(name).AddComponent(typeof(Helper).Assembly.GetType(name));
        GameObject cam = Engine.Spawn("MainCamera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraPosition>();
        cam.AddComponent<CameraEffectTrigger>().coef = new CameraEffectTriggerCoef { cameraCoef = new CameraCoef() };
        Engine.Spawn("Scene/Player").transform.parent = GameObject.Find("ScenePath").transform;
        Engine.Spawn("Scene/AIPlayer");    // the rival's runner of an AI challenge (AIPlayerController)
        // the point the camera follows rides with the player (MainPlayerController finds "cam_view", FightItemEffect finds it under the player)
        GameObject view = Engine.Spawn("cam_view");
        view.transform.parent = GameObject.Find("ScenePath/Player").transform;
        cam.GetComponent<CameraPosition>().mCamViw = view;
        GameObject.Find("BossLoader").transform.parent = GameObject.Find("ScenePath").transform; // the boss goes along with the runner
    }
}
