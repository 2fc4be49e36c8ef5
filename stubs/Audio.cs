// Stand-in for the Unity engine: audio sources, clips, the listener and mixers (nothing is heard).
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>Plays a clip: keeps the play state, volume, pitch and position; makes no sound.</summary>
    public sealed class AudioSource : Behaviour
    {
        bool playing, paused;
        public AudioClip clip;
        public float volume = 1, pitch = 1, time;
        public bool playOnAwake = true;
        public AudioMixerGroup outputAudioMixerGroup;
        public bool isPlaying { get { return playing && !paused; } }
        public void Play() { playing = clip != null; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
        public void Stop() { playing = paused = false; time = 0; }
    }

    /// <summary>Sample data (interleaved channels); reads and writes wrap around the clip's end.</summary>
    public sealed class AudioClip : Object
    {
        internal float[] data = new float[0];
        int channels = 1, frequency;
        AudioClip() { }

        public float length { get { return frequency == 0 ? 0 : (float)data.Length / channels / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, data = new float[lengthSamples * channels], channels = channels, frequency = frequency };
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            if (this.data.Length == 0) { return false; }
            for (int i = 0; i < data.Length; i++) { data[i] = this.data[(offsetSamples * channels + i) % this.data.Length]; }
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            if (this.data.Length == 0) { return false; }
            for (int i = 0; i < data.Length; i++) { this.data[(offsetSamples * channels + i) % this.data.Length] = data[i]; }
            return true;
        }
    }

    public sealed class AudioListener : Behaviour { }
}

namespace UnityEngine.Audio
{
    public sealed class AudioMixer : Object { }
    public sealed class AudioMixerGroup : Object { }
}
