// Stand-in for ArabicSupport's ArabicFixer (shapes Arabic letters into Presentation Forms-B, lam-alef ligatures, reversed for left-to-right display)
using System.Collections.Generic;
using System.Linq;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Forms of U+0621..U+064A, in the order of U+FE80..U+FEF4: 1 isolated only, 2 isolated/final,
        // 4 isolated/final/initial/medial, 0 not shaped (U+063B..U+0640).
        const string Forms = "12222424244444222244444444" + "000000" + "4444444224";

        static int Count(char c) => c >= '\u0621' && c <= '\u064A' ? Forms[c - 0x621] - '0' : 0;
        static bool Mark(char c) => c >= '\u064B' && c <= '\u0652';
        static bool JoinsNext(char c) => c == '\u0640' || Count(c) == 4;
        static bool JoinsPrev(char c) => c == '\u0640' || Count(c) >= 2;
        static bool Ltr(char c) => char.IsDigit(c) || c < 0x590 && char.IsLetter(c);

        /// <summary>
        /// Both flags are ignored: marks are always dropped and digits left as they are.
        /// ArabicSupport instead keeps the marks when showTashkeel is true and turns digits into
        /// Hindu numerals when useHinduNumbers is true.
        /// </summary>
        public static string Fix(string text, bool showTashkeel, bool useHinduNumbers)
        {
            if (!text.Any(c => Count(c) > 0)) return text;
            var tokens = new List<string>();
            bool run = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (Mark(c)) continue;
                int n = Count(c), p = i - 1, q = i + 1;
                while (p >= 0 && Mark(text[p])) p--;
                while (q < text.Length && Mark(text[q])) q++;
                bool prev = p >= 0 && JoinsNext(text[p]);
                if (n > 0)
                {
                    int code = 0xFE80 + Forms.Take(c - 0x621).Sum(f => f - '0');
                    int alef = c == '\u0644' && q < text.Length ? "\u0622\u0623\u0625\u0627".IndexOf(text[q]) : -1;
                    if (alef >= 0)
                    {
                        code = 0xFEF5 + 2 * alef + (prev ? 1 : 0);
                        i = q;
                    }
                    else if (n > 1)
                        code += (prev ? 1 : 0) + (n == 4 && q < text.Length && JoinsPrev(text[q]) ? 2 : 0);
                    c = (char)code;
                }
                if (run && Ltr(c)) tokens[^1] += c;
                else tokens.Add(c.ToString());
                run = Ltr(c);
            }
            tokens.Reverse();
            return string.Concat(tokens);
        }
    }
}
