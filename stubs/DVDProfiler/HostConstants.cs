// Stand-in for the host's constant lists: the ten groups a plug-in reads by number.
using System;

namespace Invelos.DVDProfilerPlugin
{
    /// <summary>
    /// Groups: 0 subtitle languages, 1 audio content, 2 audio formats, 3 audio channels, 4 genres,
    /// 5 credit types, 6 credit subtypes, 7 case types, 8 currencies, 9 localities. Entry n of a
    /// list is constant n; an empty entry 0 means "not set". Genres have a second run from 100.
    /// </summary>
    public static class HostConstants
    {
        public static readonly string[] SubtitleLanguages =
        {
            "", "English", "French", "Spanish", "Japanese", "Mandarin", "Commentary", "Other", "German",
            "Italian", "Russian", "Dutch", "Swedish", "Norwegian", "Danish", "Finnish", "Portuguese",
            "Cantonese", "Korean", "Hindi", "Polish", "Arabic", "Bulgarian", "Czech", "Greek", "Hebrew",
            "Hungarian", "Tagalog", "Romanian", "Icelandic", "Farsi", "Turkish", "Thai", "Catalan",
            "Croatian", "Slovak", "Slovenian", "Ukrainian", "Vietnamese", "Indonesian", "Malay"
        };

        // The first entries keep the codes of AlreTro.Plugin.Audiocont.
        public static readonly string[] AudioContent =
        {
            "", "English", "French", "Spanish", "Japanese", "Mandarin", "Commentary", "Music Only", "Other",
            "German", "Italian", "Russian", "Dutch", "Swedish", "Norwegian", "Danish", "Finnish",
            "Portuguese", "Cantonese", "Korean", "Hindi", "Polish", "Arabic", "Bulgarian", "Czech", "Greek",
            "Hebrew", "Hungarian", "Tagalog", "Romanian", "Icelandic", "Farsi", "Turkish",
            "Audio Descriptive", "Thai", "Catalan", "Croatian", "Slovak", "Slovenian", "Ukrainian",
            "Vietnamese", "Indonesian", "Malay"
        };

        // The names the DVD scan writes and the Blu-ray reader's codec names.
        public static readonly string[] AudioFormats =
        {
            "", "Dolby Digital", "Dolby Digital EX", "Dolby Digital Plus", "Dolby TrueHD", "DTS", "DTS ES",
            "DTS-HD High Res", "DTS-HD Master Audio", "PCM", "MPEG-1", "MPEG-2", "Other"
        };

        public static readonly string[] AudioChannels =
        {
            "", "Mono", "2-Channel Stereo", "Dolby Surround", "2.0", "2.1", "3.0", "3.1", "4.0", "4.1",
            "5.0", "5.1", "5.1 (Matrixed 6.1)", "6.0", "6.1 (Discrete)", "7.0", "7.1"
        };

        public static readonly string[] Genres =
        {
            "", "Action", "Adult", "Animation", "Anime", "Classic", "Comedy", "Documentary", "Drama",
            "Family", "Fantasy", "Foreign", "Horror", "Music", "Musical", "Romance", "Science-Fiction",
            "Special Interest", "Sports", "Suspense/Thriller", "Television", "War", "Western"
        };

        // Genres numbered from 100.
        public static readonly string[] MoreGenres = { "Children", "Mystery", "Biography" };

        public static readonly string[] CreditTypes =
        {
            "Direction", "Writing", "Production", "Cinematography", "Film Editing", "Music", "Sound", "Art", "Other"
        };

        public static readonly string[] CreditSubtypes =
        {
            "Director", "Screenwriter", "Producer", "Director of Photography", "Film Editor", "Composer",
            "Sound Designer", "Production Designer", "Other"
        };

        public static readonly string[] CaseTypes =
        {
            "", "Keep Case", "Snapper", "Jewel", "Slipcase", "Digipak", "Steelbook", "Box Set", "Other"
        };

        // "United States (Dollar)" comes last: the reader stops there.
        public static readonly string[] Currencies =
        {
            "Argentina (Peso)", "Australia (Dollar)", "Brazil (Real)", "Canada (Dollar)", "Chile (Peso)",
            "China (Renminbi)", "Denmark (Krone)", "Europe (Euro)", "Great Britain (Pound)",
            "Hong Kong (Dollar)", "Iceland (Krona)", "India (Rupee)", "Indonesia (Rupiah)", "Israel (Shekel)",
            "Japan (Yen)", "Malaysia (Ringgit)", "Mexico (New Peso)", "New Zealand (Dollar)", "Norway (Krone)",
            "Philippines (Peso)", "Russia (Rouble)", "Singapore (Dollar)", "South Africa (Rand)",
            "South Korea (Won)", "Sweden (Krona)", "Switzerland (Franc)", "Taiwan (Dollar)",
            "Thailand (Baht)", "Turkey (1 million Lira)", "United States (Dollar)"
        };

        // The IDs of Localities.xod.
        public static readonly string[] Localities =
        {
            "United States", "New Zealand", "Australia", "Canada", "United Kingdom", "Germany", "France", "Japan"
        };

        private static readonly string[][] groups =
        {
            SubtitleLanguages, AudioContent, AudioFormats, AudioChannels, Genres, CreditTypes,
            CreditSubtypes, CaseTypes, Currencies, Localities
        };

        private const int MoreGenresStart = 100;

        /// <summary>
        /// The description of constant id in a group; null past the end or for an unknown group.
        /// </summary>
        public static string GetDescription(int group, int id)
        {
            if (group < 0 || group >= groups.Length)
                return null;
            if (group == 4 && id >= MoreGenresStart)
                return id - MoreGenresStart < MoreGenres.Length ? MoreGenres[id - MoreGenresStart] : null;
            string[] list = groups[group];
            return id >= 0 && id < list.Length ? list[id] : null;
        }

        /// <summary>
        /// The constant whose description is the text, or -1.
        /// </summary>
        public static int GetConstant(int group, string description)
        {
            if (group < 0 || group >= groups.Length || description == null)
                return -1;
            int id = Array.IndexOf(groups[group], description);
            if (id < 0 && group == 4)
            {
                id = Array.IndexOf(MoreGenres, description);
                if (id >= 0)
                    id += MoreGenresStart;
            }
            return id;
        }
    }
}
