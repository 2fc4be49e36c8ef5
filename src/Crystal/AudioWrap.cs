using UnityEngine;

namespace Crystal
{
    public enum AudCat
    {
        Sfx, Music
    }

    /// <summary>
    /// Plays clips through sources, skipping playback while the clip's category is muted.
    /// </summary>
    public static class AudioWrap
    {
        public static void Play(AudCat cat, AudioSource source, AudioClip clip)
        {
            source.clip = clip;
            if (!IsMuted(cat)) { source.Play(); }
        }

        public static void Stop(AudioSource source)
        {
            source.Stop();
        }

        private static bool IsMuted(AudCat cat)
        {
            return cat == AudCat.Music ? Settings.GetMuteMusic() : Settings.GetMuteSfx();
        }
    }
}
