// Stand-in for the billing service (the store's payment SDK) that UseForSDK.Payment hands a recharge order to:
// nothing is paid here, every order is answered unpaid. Only a test sets s_Paid (by reflection) to answer paid.
using UnityEngine;

public static class Billing
{
    static bool s_Paid;

    // takes the order (the server's order id, the shop row, the amount, the server's notice address); answers paid or not
    public static bool Pay(int orderId, int shopId, int amount, string noticeUrl)
    {
        Debug.Log("billing: order " + orderId + " of shop " + shopId + " (" + amount + ") " + (s_Paid ? "paid" : "not paid"));
        return s_Paid;
    }
}
