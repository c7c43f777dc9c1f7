// Stand-in for Unity's AudioClip and AudioSource (the engine is not on this machine): there is no speaker, only what would play.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot;      // the last clip given to PlayOneShot
        public float lastOneShotPitch;     // the pitch it was played at

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
            lastOneShotPitch = pitch;
        }
    }
}
