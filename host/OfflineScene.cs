// Scene 1's offline front end: the uGUI canvas with ButtonM (a view) and the behaviour tree that swaps the lobby
// and the role shop when ButtonM.Btn_Shop flips.
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public static class OfflineScene
{
    public static void Build()
    {
        GameObject canvas = Engine.Spawn("Scene/Canvas");
        GameObject dating = canvas.transform.Find("dating").gameObject, shop = canvas.transform.Find("shop").gameObject;
        // the run HUD is awake from the start (NormalMainSet.m_sInstance), as UIMgr's preloaded panels are: the PvP race reads it
        GameObject hud = canvas.transform.Find("mainset").gameObject;
        hud.SetActive(true);
        hud.SetActive(false);
        BehaviorTree tree = canvas.AddComponent<BehaviorTree>();
        tree.tasks.Add(new ui_be());
        tree.tasks.Add(new actionui { Maindating = { shop }, unMaindating = { dating } });
        tree.tasks.Add(new ui_be());
        tree.tasks.Add(new actionui { Maindating = { dating }, unMaindating = { shop } });
        tree.tasks.Add(new uibb { Maindating = dating });
    }
}
