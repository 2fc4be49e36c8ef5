// Stand-in for the Unity engine: input, cursor, screen and platform, set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space = 32, A = 97, L = 108, N = 110, R = 114, S = 115, U = 117, W = 119,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, LeftShift = 304
    }

    /// <summary>
    /// Only the finger id and pressure are carried here. Unity's Touch also has position, phase,
    /// tap count and other members.
    /// </summary>
    public struct Touch
    {
        public int fingerId;
        public float pressure, maximumPossiblePressure;
    }

    /// <summary>Keys, mouse buttons and touches as the host last set them.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>(), Down = new HashSet<KeyCode>(), Up = new HashSet<KeyCode>();
        private static readonly HashSet<int> Buttons = new HashSet<int>();
        private static Touch[] Touches = new Touch[0];

        public static bool touchPressureSupported { get; set; }
        public static int touchCount { get { return Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])Touches.Clone(); } }
        public static Touch GetTouch(int index) { return Touches[index]; }
        public static bool GetKey(KeyCode key) { return Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Up.Contains(key); }
        public static bool GetMouseButton(int button) { return Buttons.Contains(button); }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held && Held.Add(key)) { Down.Add(key); }
            else if (!held && Held.Remove(key)) { Up.Add(key); }
        }
        public static void SetMouseButton(int button, bool held)
        {
            if (held) { Buttons.Add(button); } else { Buttons.Remove(button); }
        }
        public static void SetTouches(params Touch[] touches) { Touches = (Touch[])touches.Clone(); }

        internal static void HostEndFrame() { Down.Clear(); Up.Clear(); }
        internal static void HostReset()
        {
            Held.Clear(); Buttons.Clear(); HostEndFrame();
            Touches = new Touch[0];
            touchPressureSupported = false;
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
        internal static void HostReset() { lockState = CursorLockMode.None; visible = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 until the host sets it. Unity reports the real window
        /// or display size and has no setter.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        internal static void HostReset() { width = 1920; height = 1080; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16
    }

    public enum SystemLanguage
    {
        Arabic = 1, Chinese = 6, English = 10, French = 14, German = 15, Indonesian = 20, Italian = 21,
        Japanese = 22, Korean = 23, Portuguese = 28, Russian = 30, Spanish = 34,
        ChineseSimplified = 40, ChineseTraditional = 41
    }

    public static class Application
    {
        /// <summary>
        /// The platform reads as Linux player, whatever the machine, until the host sets it. Unity
        /// reports the platform the game actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        internal static void HostReset() { platform = RuntimePlatform.LinuxPlayer; systemLanguage = SystemLanguage.English; }
    }
}
