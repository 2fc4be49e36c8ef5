// Stand-in for the Unity engine's devices and services: the microphone (fed by the host), sign-in, ads and purchasing.
using System;

namespace UnityEngine
{
    /// <summary>Records into a looping clip the samples the host feeds; there is no sound here otherwise.</summary>
    public static class Microphone
    {
        static AudioClip clip;
        static int pos;

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            pos = 0;
            return clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
        }

        public static int GetPosition(string deviceName) { return pos; }

        /// <summary>Host: the device hears these samples; they are written at the recording position, which advances.</summary>
        public static void Feed(params float[] samples)
        {
            if (clip == null || clip.data.Length == 0) { return; }
            clip.SetData(samples, pos);
            pos = (pos + samples.Length) % clip.data.Length;
        }

        /// <summary>Silence from the start; a recording already begun goes on, as callers keep its clip.</summary>
        internal static void HostReset()
        {
            pos = 0;
            if (clip != null) { Array.Clear(clip.data, 0, clip.data.Length); }
        }
    }

    /// <summary>A sign-in service: the local user signs in at once when asked, unless the host refuses it.</summary>
    public static class Social
    {
        /// <summary>Host: whether a sign-in succeeds.</summary>
        public static bool Accept = true;

        public sealed class LocalUser
        {
            public bool authenticated { get; internal set; }
            public void Authenticate(Action<bool> callback) { authenticated = Accept; if (callback != null) { callback(Accept); } }
        }

        public static readonly LocalUser localUser = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (callback != null) { callback(localUser.authenticated); }
        }

        public static void SignOut() { localUser.authenticated = false; }

        internal static void HostReset() { SignOut(); Accept = true; }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>An ad service that never shows an ad.</summary>
    public static class Advertisement
    {
        public static bool isShowing { get { return false; } }
    }
}

// Only a using names this namespace; a namespace needs a type to exist in the built library.
namespace UnityEngine.Purchasing { static class None { } }
