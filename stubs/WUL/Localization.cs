// Stand-in for the maker's WUL library (not available here): the language texts of WUL.Localization.
// No language file ships with the program, so every text is the English default the caller passes.

namespace WUL.Localization
{
    /// <summary>
    /// Texts of the current language. Stateless, so it is safe on any thread and needs no set-up.
    /// </summary>
    public static class ML
    {
        /// <summary>Returns the text for key; with no translation that is the key itself.</summary>
        public static string GetText(string key)
        {
            return key ?? string.Empty;
        }

        /// <summary>Returns the text for key, or defaultText unchanged when there is no translation.</summary>
        public static string GetText(string key, string defaultText)
        {
            return defaultText;
        }
    }
}
