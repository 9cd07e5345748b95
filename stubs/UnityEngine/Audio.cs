// Stand-in for the Unity engine: audio. Nothing is heard; what was asked is kept.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }
}
