// Stand-in for the Unity engine: placeholder so the library builds.
namespace UnityEngine { }
