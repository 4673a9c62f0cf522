// Plain stand-ins for Unity's AudioSource and AudioClip, written from the game's calls (not the vendor's code):
// state only, no sound device.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        [field: System.NonSerialized] public bool isPlaying { get; private set; }

        // Host-only: the last clip started by Play or PlayOneShot.
        [field: System.NonSerialized] public AudioClip lastPlayed { get; private set; }

        public void Play() { isPlaying = clip != null; lastPlayed = clip; }
        public void PlayOneShot(AudioClip oneShot) { lastPlayed = oneShot; }
    }
}
