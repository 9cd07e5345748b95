/*
 * Purchase sends a custom game packet holding two ints: 3, then the inspector-set GoodsId.
 */
using UnityEngine;

public class StartPurchase : MonoBehaviour
{
    public int GoodsId;

    public void Purchase()
    {
        MarsList args = new MarsList();
        args.IncInt(3);
        args.IncInt(GoodsId);
        MyNet.SocketClient.Instance.GetGameSender().Custom(args);
    }
}
