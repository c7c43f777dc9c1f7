// Stand-in for Unity's AudioClip and AudioSource (the engine is not on this machine): there is no speaker: a sound effect prints as it plays.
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

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) =>
            EngineHost.Print("se: " + clip.name + " pitch " + pitch.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture));
    }
}
