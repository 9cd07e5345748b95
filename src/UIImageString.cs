/*
 * Holds sprite and asset names as public static strings and groups them into arrays for the common
 * and ZhuangBan screens.
 */
using UnityEngine;

/// <summary>
/// 功能说明：不同UI界面下的图片标识
/// </summary>
public class UIImageString{
    public UIImageString() { }
    /// <summary>
    /// 通用部分的UIString
    /// </summary>
    public static string common_btnFanHui = "Gongy_butt_19";
    public static string common_btnJiaJinBi = "butt_jiajinbi_01";
    public static string common_fraJinBiDiBan = "fra_jinbidiban_01";
    public static string common_imgDaiJinBi = "img_daijinbi_01";
    public static string common_imgJinBi = "img_jinbi_01";
    public static string common_imgBeiJing = "img_beijing_01";

    /// <summary>
    /// 装扮部分的UIString
    /// </summary>
    public static string zhuangBan_btnChongWu = "butt_chongwu_01";
    public static string zhuangBan_btnFeiXingQi = "butt_feixingqi_01";
    public static string zhuangBan_btnGouMai = "butt_goumai_01";
    public static string zhuangBan_btnHuanZhuang = "butt_huanzhuang_01";
    public static string zhuangBan_btnJueSe = "butt_juese_01";
    public static string zhuangBan_btnShiYong = "butt_shiyong_01";
    public static string zhuangBan_btnShiYongZhong = "butt_shiyongzhong_01";


    /// <summary>
    /// 通用部分的assertbundle Name数组
    /// </summary>
    public static string[] Common_Imgs
    {
        get
        {
            // A new array is built from the current field values on each access. Changing a
            // returned array affects no other caller, and reassigning a field changes the arrays
            // built later. common_imgDaiJinBi is not among these five names.
            return new string[] { common_btnFanHui, common_btnJiaJinBi, common_fraJinBiDiBan, common_imgJinBi, common_imgBeiJing };
        }
    }

    /// <summary>
    /// 装扮界面相应的assertbundle
    /// </summary>
    public static string[] ZhuangBan_Imgs
    {
        get
        {
            // Built the same way, it lists all seven ZhuangBan names in declaration order.
            string[] zhuangBanImgs = new string[] { zhuangBan_btnChongWu, zhuangBan_btnFeiXingQi, zhuangBan_btnGouMai, zhuangBan_btnHuanZhuang, zhuangBan_btnJueSe, zhuangBan_btnShiYong, zhuangBan_btnShiYongZhong };
            return zhuangBanImgs;
        }
    }

}
