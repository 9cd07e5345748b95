// Stand-in for the Unity engine: ParticleSystem. No particles are simulated; it records playing or not.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // systems play on awake
        public bool isPlaying { get; private set; } = true;

        public bool isStopped => !isPlaying;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Emit(int count) { }

        public bool IsAlive(bool withChildren) => isPlaying;
    }
}
