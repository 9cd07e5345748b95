// The way from the single-player lobby to the online one, shared by the tests that log in (the settings' account
// list offers a change of account, which opens the login screen), and a fresh tip counter and money bar.
using UnityEngine;

static class Lobby
{
    static void Click(string path) { UICamera.Notify(GameObject.Find(path), "OnClick", null); Engine.Frame(1f / 30); }

    // the login screen, with the login server at this port
    public static void OpenLogin(int loginPort)
    {
        CheckEnv.Instance.ipAddr = "127.0.0.1:" + loginPort;
        Click("UI Root/SingleDaTing(Clone)/SettingButton");
        Engine.Frames(40);
        Click("UI Root/Setting(Clone)/Account/Down");
        Click("UI Root/Setting(Clone)/Account/List/ChangeAccount");
    }

    // and the account logged in (password secret01)
    public static void LogIn(int loginPort, string account)
    {
        OpenLogin(loginPort);
        GameObject.Find("UI Root/LogIn(Clone)/Login/Account").GetComponent<UIInput>().value = account;
        GameObject.Find("UI Root/LogIn(Clone)/Login/Password").GetComponent<UIInput>().value = "secret01";
        Click("UI Root/LogIn(Clone)/Login/LoginButton");
    }

    // tips dropped by Engine.Reset before they hid themselves stay counted (NoticeWindowsController is one static)
    public static void FreshTips()
    {
        typeof(NoticeWindowsController).GetField("sInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }

    // the money bar of an earlier world (UIMoney keeps it in a static, as the one world of the game does)
    public static void FreshMoneyBar()
    {
        typeof(UIMoney).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }
}
