/*
 * Natural-order comparer for file paths: only the file name is compared, split into runs of digits
 * and runs of other characters. Matching runs are compared as numbers when both are digits and as
 * text otherwise, so "img2" sorts before "img10".
 */
namespace ValsaVik.Service
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class FilesSorter : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            var xTokens = SplitByNumbers(Path.GetFileName(x));
            var yTokens = SplitByNumbers(Path.GetFileName(y));
            int xVal;
            int yVal;

            // Only positions both names have are compared token by token.
            int size = xTokens.Count < yTokens.Count ? xTokens.Count : yTokens.Count;

            for (int i = 0; i < size; i++)
            {
                if (xTokens[i].Equals(yTokens[i]))
                    continue;

                // A digit run too large for Int32 fails to parse and is treated as text.
                bool xIsDigit = Int32.TryParse(xTokens[i], out xVal);
                bool yIsDigit = Int32.TryParse(yTokens[i], out yVal);
                bool bothOk = xIsDigit && yIsDigit;
                bool bothStrings = !xIsDigit && !yIsDigit;
                // For "img2" and "img10" the tokens are ["img","2"] and ["img","10"], and 2 < 10
                // puts img2 first.
                if (bothOk)
                    return xVal.CompareTo(yVal);
                if (bothStrings)
                    return xTokens[i].CompareTo(yTokens[i]);
                // A digit run sorts before text at the same position.
                if (xIsDigit)
                    return -1;
                return 1;
            }
            // When one name's tokens are a prefix of the other's, the name with fewer tokens comes
            // first.
            return xTokens.Count.CompareTo(yTokens.Count);
        }


        /// <summary>
        /// Reused across calls to collect each run before it becomes a string.
        /// </summary>
        private char[] splitBuffer = new char[256];
        private IList<string> SplitByNumbers(string val)
        {
            List<string> list = new List<string>();

            int c = 0;
            int r = 0;
            while (c < val.Length)
            {
                while (c < val.Length && !Char.IsDigit(val[c]))
                {
                    splitBuffer[r++] = val[c++];
                }
                if (r > 0)
                {
                    list.Add(new string(splitBuffer, 0, r));
                    r = 0;
                }
                while (c < val.Length && Char.IsDigit(val[c]))
                {
                    splitBuffer[r++] = val[c++];
                }
                if (r > 0)
                {
                    list.Add(new string(splitBuffer, 0, r));
                    r = 0;
                }
            }
            return list;
        }
    }
}
