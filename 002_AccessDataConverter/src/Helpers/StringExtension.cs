/*
 * Short null and empty checks for strings, plus a Join extension that the importers use to log
 * column names.
 */
using System.Collections.Generic;
using System.Linq;

namespace AccessDataConverter.Helpers
{
    public static class StringExtension
    {
        public static string NullToEmpty(this string value) => value ?? string.Empty;
        public static string NullDefault(this string value, string defaultValue) => value ?? defaultValue;
        public static string NullDefault(this string value) => value ?? "<null>";
        /// <summary>
        /// Unlike NullDefault, this also replaces an empty string: IfNothingDefaultTo("", "x") is
        /// "x", while NullDefault("", "x") stays "".
        /// </summary>
        public static string IfNothingDefaultTo(this string value, string defaultValue) => HasNothing(value) ? defaultValue : value;

        public static bool IsNull(this string value) => value == null;
        public static bool NotNull(this string value) => value != null;
        public static bool HasNothing(this string value) => string.IsNullOrEmpty(value);
        public static bool HasValue(this string value) => !string.IsNullOrEmpty(value);

        /// <summary>
        /// The argument order is the reverse of string.Join, so the call chains off the sequence.
        /// </summary>
        public static string Join(this IEnumerable<string> values, string separator) => string.Join(separator, values);
    }
}
