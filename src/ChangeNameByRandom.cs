/*
 * Fills the room-name and password inputs with fresh values each time the object is enabled. The
 * name is picked at random from the fixed list built in Awake, and the password is five random
 * digits. SetInputInfo writes both the input's value and its label text, so the shown text matches
 * the stored value. Awake runs before the first OnEnable, so the list already exists when
 * ChangeNameByRan first reads it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;

public class ChangeNameByRandom : MonoBehaviour {
    //房间号库
    List<string> m_Name;
    //房间号输入框
    public UIInput m_RoomNameInput;
    //密码输入框
    public UIInput m_PasswordInput;
    void Awake() {
        m_Name = new List<string>() { 
                            "有种来战",
                            "不卡的来",
                            "速度准备房",
                            "高手对决",
                            "这是个好游戏",
                            "漂亮MM进",
                            "帅气GG进",
                            "看我表演",
                            "卡哇伊私密房",
                            "来，战个痛快",
                            "菜鸟别进",
                            "高手来",
                            "别来打扰我们",
                            "小心哦",
                            "最屌这一房",
                            "房间没密码",
                            "等你哦",
                            "别让我久等",
                            "只求一败",
                            "只求一胜",
                            "玩玩而已",
                            "开心游戏",
                            "朋友们快来",
                            "等你们很久啦",
                            "嘿嘿哈哈",
                            "快使用双截棍",
                            "卡哇伊~~",
                            "很好玩哦",
                            "千年等一回",
                            "进来就准备",
                            "不准备的踢",
                            "最好的跑酷",
                            "高胜率的来",
                            "低胜率的来",
                            "人满就来"
                             };
    }
    void OnEnable() {
        //刷新房间名
        ChangeNameByRan();
        //随机密码
        GetRandomPass();
    }
    /// <summary>随机更改输入房间号框房间号</summary>
    public void ChangeNameByRan() {
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Count-1.
        SetInputInfo(ref m_RoomNameInput, m_Name[Random.Range(0, m_Name.Count)]);
    }
    private void SetInputInfo(ref UIInput temp,string strContent) {
        temp.value = strContent;
        temp.label.text = strContent;
    }
    /// <summary>生成随机房间密码</summary>
    private void GetRandomPass() {
        string strContent = string.Empty;
        RandomNumberGenerator rng = RandomNumberGenerator.Create();
        byte[] buffer = new byte[1];
        for(int i=0; i<5; i++) {
            // Bytes 250 to 255 are drawn again, so the 250 remaining values split evenly, 25 per
            // digit; for example, byte 137 gives digit 7.
            do {
                rng.GetBytes(buffer);
            } while (buffer[0] >= 250);
            // Appending the int adds one character per pass, which gives five digits with leading
            // zeros kept, e.g. "07301".
            strContent += buffer[0] % 10;
        }
        SetInputInfo(ref m_PasswordInput, strContent);
    }
}
