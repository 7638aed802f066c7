using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace IxnoTro.WindowsPhone
{
    public static class Text
    {
        /// <summary>
        /// Cuts the text at a half word
        /// </summary>
        /// <param name="sourceText"></param>
        /// <param name="maximumLength"></param>
        /// <returns></returns>
        public static string CutAtWord(string sourceText, int maximumLength)
        {
            var separators = new char[] { ' ', '.', ',', ';' };
            return Text.CutAtWord(sourceText, maximumLength, separators);
        }

        /// <summary>
        /// Text that fits within the limit is returned whole. Otherwise the cut happens before the
        /// last separator within the limit, and the separator itself is dropped. A separator at
        /// position 0 is ignored, and in that case the text is cut hard at the limit.
        /// </summary>
        public static string CutAtWord(string sourceText, int maximumLength, char[] separators)
        {
            // Clamping the limit keeps Substring in range for short text, but a negative limit
            // still throws.
            maximumLength = maximumLength > sourceText.Length ? sourceText.Length : maximumLength;
            var substr = sourceText.Substring(0, maximumLength);
            var lastIndex = substr.LastIndexOfAny(separators);
            if (lastIndex > 0 && maximumLength < sourceText.Length)
                return sourceText.Substring(0, lastIndex);
            return sourceText.Substring(0, maximumLength);
        }

        public class CSVHelper : List<string[]>
        {
            protected string csv = string.Empty;
            protected string seperator = ",";

            /// <summary>
            /// Initializes a new instance of the <see cref="CSVHelper"/> class.
            /// </summary>
            /// <param name="csv">The CSV.</param>
            /// <param name="separator">The separator.</param>
            public CSVHelper(string csv, string separator = ",")
            {
                this.csv = csv;
                this.seperator = separator;

                // Lines split only on the platform newline, and a newline at the end adds no row.
                // The separator is a regex pattern, so characters such as "|" or "." need
                // escaping. Quoted fields that contain separators are split too.
                string[] lines = Regex.Split(csv.TrimEnd(Environment.NewLine.ToCharArray()), Environment.NewLine);
                foreach (string line in lines)
                {
                    string[] values = Regex.Split(line, separator);
                    for (int i = 0; i < values.Length; ++i)
                        values[i] = values[i].Trim(new char[] { '"' });
                    base.Add(values);
                }
            }
        }
    }
}
