using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace MsclEngine.COM
{
    /// <summary>
    /// Texts of a command per culture, by key: "desc", "menuLoc", "paramDesc0", "paramDesc1" ...
    /// A text is taken in the current UI language (matched by two-letter language code) and falls
    /// back to the invariant culture's text, then to "".
    /// </summary>
    public class CommandResources : IEnumerable
    {
        private readonly List<Entry> _entries = new List<Entry>();

        public void Add(CultureInfo culture, string key, string value)
        {
            _entries.Add(new Entry { Culture = culture ?? CultureInfo.InvariantCulture, Key = key, Value = value });
        }

        /// <summary>A text for the culture named <paramref name="culture"/> ("" = invariant, "de" ...).</summary>
        public void Add(string culture, string key, string value)
        {
            Add(string.IsNullOrEmpty(culture) ? CultureInfo.InvariantCulture : new CultureInfo(culture), key, value);
        }

        /// <summary>An invariant-culture text.</summary>
        public void Add(string key, string value) => Add(CultureInfo.InvariantCulture, key, value);

        public string Description => Get("desc");

        public string MenuLocation => Get("menuLoc");

        public string GetParamDescription(int index) => Get("paramDesc" + index);

        public IEnumerator GetEnumerator() => _entries.GetEnumerator();

        /// <summary>The last text added for <paramref name="key"/> in the UI language, else in the invariant culture, else "".</summary>
        private string Get(string key)
        {
            string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            string own = null, invariant = null;
            foreach (var entry in _entries)
            {
                if (entry.Key != key)
                    continue;
                if (entry.Culture.Equals(CultureInfo.InvariantCulture))
                    invariant = entry.Value;
                else if (entry.Culture.TwoLetterISOLanguageName == language)
                    own = entry.Value;
            }
            return own ?? invariant ?? "";
        }

        private sealed class Entry
        {
            public CultureInfo Culture;
            public string Key;
            public string Value;
        }
    }
}
