using UnityEngine;

public class RoomFindPlayer : MonoBehaviour {

    public void OnClick()
    {
    }
}
