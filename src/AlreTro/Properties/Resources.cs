/*
 * Supplies the About text as one string literal joined from several lines, so every read of the
 * property returns the same text.
 */
namespace AlreTro.Properties
{
    // The program's texts, kept in code.
    internal static class Resources
    {
        /// <summary>
        /// The text that Help > About shows.
        /// </summary>
        internal static string About
        {
            get
            {
                // Each line ends in CRLF so a multi-line label breaks where intended; the doubled
                // break after the heading leaves a blank line.
                return "AlreTro - Profile Contribution Assistant\r\n\r\n"
                    + "Scans a DVD, Blu-ray or HD DVD in an optical drive and shows its titles, audio and\r\n"
                    + "subtitle tracks, regions, features and running time.\r\n"
                    + "Plays the disc, and creates, updates, edits and exports the matching profile\r\n"
                    + "of your collection when run as a plug-in.\r\n"
                    + "Also runs on its own as a disc information viewer.";
            }
        }
    }
}
