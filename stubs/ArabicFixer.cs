// Stand-in for an Arabic text library: joins Arabic letters into their contextual forms and orders lines for a left-to-right display.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    /// <summary>Shapes Arabic letters (Presentation Forms-B, lam-alef ligatures) and reverses Arabic runs, keeping Latin and digit runs readable.</summary>
    public static class ArabicFixer
    {
        // Joining of U+0621..U+064A: N joins neither side, R joins the previous letter only, D both, T tatweel (both, unshaped), - unshaped.
        const string Joins = "NRRRRDRDRDDDDDRRRRDDDDDDDD-----TDDDDDDDRRD";
        const string Alefs = "\u0622\u0623\u0625\u0627", Pairs = "()[]{}<>";
        // Isolated form of each letter; its final, initial and medial forms follow it.
        static readonly int[] Iso = new int[Joins.Length];

        static ArabicFixer()
        {
            for (int i = 0, f = 0xFE80; i < Joins.Length; i++)
            {
                Iso[i] = f;
                f += Joins[i] == 'N' ? 1 : Joins[i] == 'R' ? 2 : Joins[i] == 'D' ? 4 : 0;
            }
        }

        public static string Fix(string text, bool showTashkeel, bool useHinduNumbers)
        {
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++) { lines[i] = Order(Shape(lines[i], showTashkeel, useHinduNumbers)); }
            return string.Join("\n", lines);
        }

        static char Type(char c) { return c >= 0x621 && c <= 0x64A ? Joins[c - 0x621] : ' '; }
        static bool IsMark(char c) { return c >= 0x64B && c <= 0x652; }
        static bool IsRtl(char c) { return c >= 0x600 && c <= 0x6FF && !char.IsDigit(c) || c >= 0xFB50 && c <= 0xFEFC; }
        static bool IsLtr(char c) { return char.IsLetterOrDigit(c) && !IsRtl(c); }

        static string Shape(string s, bool tashkeel, bool hindu)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i], t = Type(c);
                if (IsMark(c)) { if (tashkeel) { b.Append(c); } continue; }
                if (c >= '0' && c <= '9' && hindu) { b.Append((char)(c - '0' + 0x660)); continue; }
                if ("NRD".IndexOf(t) < 0) { b.Append(c); continue; }
                int p = i - 1, n = i + 1;
                while (p >= 0 && IsMark(s[p])) { p--; }
                while (n < s.Length && IsMark(s[n])) { n++; }
                bool prev = t != 'N' && p >= 0 && "DT".IndexOf(Type(s[p])) >= 0;
                char next = n < s.Length ? s[n] : ' ';
                if (c == 0x644 && Alefs.IndexOf(next) >= 0)
                {
                    b.Append((char)(0xFEF5 + 2 * Alefs.IndexOf(next) + (prev ? 1 : 0)));
                    if (tashkeel) { b.Append(s, i + 1, n - i - 1); }
                    i = n;
                    continue;
                }
                bool joinsNext = t == 'D' && "RDT".IndexOf(Type(next)) >= 0;
                b.Append((char)(Iso[c - 0x621] + (prev && joinsNext ? 3 : joinsNext ? 2 : prev ? 1 : 0)));
            }
            return b.ToString();
        }

        /// <summary>A line with Arabic reads right to left: its units are reversed, runs of Latin letters and digits kept whole.</summary>
        static string Order(string s)
        {
            bool rtl = false;
            foreach (char c in s) { rtl |= IsRtl(c); }
            if (!rtl) { return s; }
            var units = new List<string>();
            for (int i = 0, j; i < s.Length; i = j)
            {
                j = i + 1;
                if (IsLtr(s[i]))
                {
                    for (int k = i; k < s.Length && !IsRtl(s[k]); k++) { if (IsLtr(s[k])) { j = k + 1; } }
                    units.Add(s.Substring(i, j - i));
                    continue;
                }
                while (j < s.Length && IsMark(s[j])) { j++; }
                int m = Pairs.IndexOf(s[i]);
                units.Add(m < 0 ? s.Substring(i, j - i) : Pairs[m ^ 1].ToString());
            }
            units.Reverse();
            return string.Concat(units);
        }
    }
}
