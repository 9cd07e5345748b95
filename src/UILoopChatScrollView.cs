using UnityEngine;

public class UILoopChatScrollView : MonoBehaviour
{
}
