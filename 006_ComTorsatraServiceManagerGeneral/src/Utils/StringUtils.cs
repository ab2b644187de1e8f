using System.Linq;
using System;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Utils
{
    /// <summary>
    /// Joins strings for display and the clipboard.
    /// </summary>
    public static class StringUtils
    {
        /// <summary>
        /// One line per value, joined with the system line break.
        /// </summary>
        public static string GetMultiLineString(this IEnumerable<string> values)
        {
            return string.Join(Environment.NewLine, values);
        }

        /// <summary>
        /// The text with each line break (\r\n, \r or \n) made the system line break; null stays null.
        /// </summary>
        public static string ReplaceEndsOfLines(string value)
        {
            return value?.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", Environment.NewLine);
        }

        /// <summary>
        /// The values joined with a comma and a blank.
        /// </summary>
        public static string GetCommaSeparatedString(this IEnumerable<string> values)
        {
            return string.Join(", ", values);
        }

        /// <summary>
        /// The text with its first character in upper case, as a sentence starts.
        /// </summary>
        public static string FirstCharToUpper(this string value)
        {
            return string.IsNullOrEmpty(value) ? value : char.ToUpper(value[0]) + value.Substring(1);
        }

        /// <summary>
        /// Whether the text is null, empty or only blanks.
        /// </summary>
        public static bool IsTrimmedEmptyString(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// The parts of the text between the separators, each trimmed; empty parts are kept.
        /// </summary>
        public static string[] SplitAndTrim(string text, params char[] separators)
        {
            return text.Split(separators).Select(part => part.Trim()).ToArray();
        }

        /// <summary>
        /// A string of the given length of random digits and lower-case Latin letters.
        /// </summary>
        public static string GenerateRandomDigitsAndChars(int length, Random random)
        {
            const string chars = "0123456789abcdefghijklmnopqrstuvwxyz";
            return new string(Enumerable.Range(0, length).Select(i => chars[random.Next(chars.Length)]).ToArray());
        }
    }
}
