namespace ServiceToolUart
{
    /// <summary>
    /// The language of this run and the language chosen for the next one. The run starts in
    /// English and turns Japanese only when App calls SetJapanese at start; a choice made in the
    /// menu is kept as the candidate, saved at exit and applied at the next start.
    /// </summary>
    public static class Preference
    {
        /// <summary>
        /// Language code of this run, "en" or "ja".
        /// </summary>
        public static string Language { get; private set; } = "en";

        /// <summary>
        /// Country code of the data files; empty, so the shared files are used.
        /// </summary>
        public static string Country { get; } = string.Empty;

        /// <summary>
        /// Language code chosen for the next run.
        /// </summary>
        public static string LanguageCandidate { get; set; } = "en";

        public static bool IsJapan => Language == "ja";

        public static bool IsGlobal => !IsJapan;

        public static void SetJapanese()
        {
            Language = "ja";
        }

        /// <param name="english">true for English, false for Japanese</param>
        public static void SetLanguageCandidate(bool english)
        {
            LanguageCandidate = english ? "en" : "ja";
        }
    }
}
