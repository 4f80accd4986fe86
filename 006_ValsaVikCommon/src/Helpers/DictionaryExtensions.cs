/*
 * Adds two IDictionary extension methods: a read that falls back to a default for absent keys, and
 * a write that either inserts or replaces.
 */
using System.Collections.Generic;

namespace ValsaVik.Common.Helpers
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// A key that is present but stores null or a default value returns that stored value, not
        /// defaultValue.
        /// </summary>
        public static V GetValue<T, V>(this IDictionary<T, V> dictionary, T key, V defaultValue)
        {
            if (dictionary.ContainsKey(key))
            {
                return dictionary[key];
            }
            else
            {
                return defaultValue;
            }
        }

        public static void AddOrUpdate<T, V>(this IDictionary<T, V> dictionary, T key, V value)
        {
            if (dictionary.ContainsKey(key))
            {
                dictionary[key] = value;
            } else
            {
                dictionary.Add(key, value);
            }
        }
    }
}
