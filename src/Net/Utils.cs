namespace Cyreria.PostCoderNet.Net {
    using System;

    /// <summary>
    /// Helpers for joining address fields into lines
    /// </summary>
    internal static class Utils {

        /// <summary>
        /// The separator placed after each field that has text
        /// </summary>
        private const string separator = ", ";

        /// <summary>
        /// Returns the text followed by the separator when it has any, else an empty string
        /// </summary>
        internal static string CheckExists(string text) {
            if (String.IsNullOrEmpty(text)) return "";
            return text + separator;
        }

        /// <summary>
        /// Returns the line without its trailing separator
        /// </summary>
        internal static string TrimAddressLine(string line) {
            if (line.EndsWith(separator)) return line.Substring(0, line.Length - separator.Length);
            return line;
        }
    }
}
