/*
 * Extension methods that read typed values out of string-keyed dictionaries, either throwing when
 * the key is absent or falling back to a default, plus a helper that adds many pairs at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

#nullable enable

namespace MsmsImportExport
{
    /// <summary>
    /// Provides a helper to make more readable code for extracting values from dictionaries
    /// </summary>
    internal static class DictionaryExtensions
    {
        public static T? Get<T>(this IDictionary<string, object?> dictionary, string name)
        {
            // A missing key throws InvalidOperationException naming the key, while a present key
            // whose value has another type fails at the cast instead.
            if (!dictionary.TryGetValue(name, out var value))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Element: {0} not found", name));
            }
            return (T)value!;
        }

        public static T Get<T>(this IDictionary<string, object> dictionary, string name, T defaultValue)
        {
            return !dictionary.TryGetValue(name, out var value) ? defaultValue : (T)value;
        }

        internal static void AddRange(this IDictionary<string, object?> dictionary, IEnumerable<KeyValuePair<string, object?>> items)
        {
            foreach (var item in items)
            {
                dictionary.Add(item);
            }
        }
    }
}
