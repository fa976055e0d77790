using System.Collections.Generic;

namespace SYBETRO.Tools.CommonTools
{
    public static class DictionaryExtensions
    {
        /// <summary>The value under <paramref name="key"/>; a new one is added first when there is none.</summary>
        public static TValue GetOrCreate<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key) where TValue : new()
        {
            if (!dictionary.TryGetValue(key, out TValue value))
                dictionary[key] = value = new TValue();
            return value;
        }
    }
}
