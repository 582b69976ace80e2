// Stand-in for the Unity engine's audio: clips with a length, and sources whose play position moves in unscaled time; no sound is made.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1;
        public float time { get; private set; }
        public bool isPlaying { get; private set; }

        /// <summary>Plays from the current time.</summary>
        public void Play() { isPlaying = clip; }

        public void Play(ulong delay) { Play(); }

        /// <summary>Keeps the time.</summary>
        public void Pause() { isPlaying = false; }

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        internal void Advance(float seconds)
        {
            if (!isPlaying) return;
            time += seconds;
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else Stop();
        }
    }
}
