/*
 * Component carrying an inspector-set friend id; StartChallenging has an empty body.
 */
using UnityEngine;

public class StartChallenge : MonoBehaviour
{
    public int iFriendId;

    public void StartChallenging()
    {
    }
}
