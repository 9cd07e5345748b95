/*
 * Shared gold and diamond totals, rewritten by PlayerClothData.SetTotalMoney.
 */
using UnityEngine;

class PlayerTotalBuy
{
    //总消费金币
    public static int TotalMoney_JingBi = 0;
    //总消费钻石
    public static int TotalMoney_ZhuanShi;
}
