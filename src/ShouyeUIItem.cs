/*
 * Home-page button that acts only when its type is RoleSelect, switching UIMgr to UIType.JiaoSe;
 * the other types do nothing on click.
 */
using UnityEngine;

public class ShouyeUIItem : MonoBehaviour {
    //主页每个物体的分类
    public enum ItemType
    {
        RoleSelect,         //角色选择按钮
        Settings,           //设置按钮
        Music,              //音乐按钮
        Help,                //帮助按钮         
        Info,                 //详情按钮
    }

    public ItemType type;
    void OnClick() {
        if(type == ItemType.RoleSelect)
        {
            UIMgr.Instance.ChangeUI(UIMgr.UIType.JiaoSe);
        }
    }
}
