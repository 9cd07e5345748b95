/*
 * Lives on the "MyNet" GameObject (kept across scenes) that GameMsgHandler creates on first use;
 * each frame it hands the queued replies and pushes to their handlers.
 */
using UnityEngine;

namespace MyNet
{
    public class NetDispatcher : MonoBehaviour
    {
        void Update()
        {
            GameMsgHandler.Instance.Dispatch();
        }
    }
}
