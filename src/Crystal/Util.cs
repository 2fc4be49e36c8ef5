/*
 * Each resource load uses the untyped Resources.Load with an as cast, so a missing path and an
 * asset of another type both give null.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Crystal
{
    /// <summary>
    /// Small helpers: typed resource loads, debug strings, hierarchy search and ranges.
    /// </summary>
    public static class Util
    {
        // Resources
        public static TextAsset LoadResourceText(string path)
        {
            return Resources.Load(path) as TextAsset;
        }

        public static ScriptableObject LoadResourceSO(string path)
        {
            return Resources.Load(path) as ScriptableObject;
        }

        public static GameObject LoadResourceGO(string path)
        {
            return Resources.Load(path) as GameObject;
        }

        public static RuntimeAnimatorController LoadResourceRAC(string path)
        {
            return Resources.Load(path) as RuntimeAnimatorController;
        }

        // Strings
        public static string BytesToString(byte[] bytes)
        {
            // BitConverter writes bytes as hex pairs joined by hyphens; removing the hyphens turns
            // {0x0A, 0xFF} into "0AFF".
            return BitConverter.ToString(bytes).Replace("-", "");
        }

        public static string BitArrayToString(BitArray bits)
        {
            var sb = new StringBuilder(bits.Length);
            // Bit 0 comes first, so bits true, false, true give "101".
            for (int i = 0; i < bits.Length; i++) { sb.Append(bits[i] ? '1' : '0'); }
            return sb.ToString();
        }

        // Hierarchy
        /// <summary>
        /// Depth-first search of all descendants; null when none has the name.
        /// </summary>
        public static Transform FindChild(string name, Transform parent)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                // A child's own name is checked before its subtree, but an earlier sibling's whole
                // subtree is searched before any later sibling, so a deep match can win over a
                // shallower one.
                if (child.name == name) { return child; }
                child = FindChild(name, child);
                if (child != null) { return child; }
            }
            return null;
        }

        // Ranges
        public static bool IsInRange<T>(T value, T min, T max) where T : IComparable<T>
        {
            // Both ends are inclusive, so (5, 1, 5) is true; when min is above max, no value is in
            // range.
            return value.CompareTo(min) >= 0 && value.CompareTo(max) <= 0;
        }

        // UI
        public static IEnumerator ScrollAfter(int frames, Scrollbar scrollbar, float value)
        {
            // When run as a coroutine, each null yield waits one frame; with 0 frames the value is
            // set on the first step.
            for (int i = 0; i < frames; i++) { yield return null; }
            scrollbar.value = value;
        }
    }
}
