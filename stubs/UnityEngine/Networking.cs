// Stand-in for the Unity engine: UnityEngine.Networking. The code only names the namespace; there is no
// network here.
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
