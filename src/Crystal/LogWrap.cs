/*
 * Prefixes Unity console messages with a category tag such as "[Audio] ". The static methods
 * format and log at once, while an instance collects pieces in its StringBuilder and Output logs
 * the tag followed by everything collected. The two error methods add no tag.
 */
using System.Text;
using UnityEngine;

namespace Crystal
{
    /// <summary>
    /// Console output tagged with a category; an instance gathers text (on any thread) and writes
    /// it as one message on Output.
    /// </summary>
    public class LogWrap
    {
        // Verbose switches
        public static bool DbgPropAnim = false;
        public static bool DbgAudio = false;

        private readonly LogCat Cat;
        /// <summary>
        /// Never cleared here, so every Output logs all the text appended since construction.
        /// </summary>
        private readonly StringBuilder Msg = new StringBuilder();

        public LogWrap(LogCat cat)
        {
            Cat = cat;
        }

        // Instance
        public void AppendFormat(string format, params object[] args)
        {
            Msg.AppendFormat(format, args);
        }

        public void AppendLineFormat(string format, params object[] args)
        {
            // Ends the line with a bare newline character, whatever the platform.
            Msg.AppendFormat(format, args).Append('\n');
        }

        public void Output()
        {
            Debug.Log(Tag(Cat) + Msg);
        }

        // Static
        public static void LogFormat(LogCat cat, string format, params object[] args)
        {
            Debug.Log(Tag(cat) + string.Format(format, args));
        }

        public static void LogWarningFormat(LogCat cat, string format, params object[] args)
        {
            Debug.LogWarning(Tag(cat) + string.Format(format, args));
        }

        public static void LogError(string message)
        {
            Debug.LogError(message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Debug.LogErrorFormat(format, args);
        }

        private static string Tag(LogCat cat)
        {
            // Enum ToString gives the member name, so LogCat.PropAnim yields "[PropAnim] ".
            return "[" + cat + "] ";
        }
    }
}
