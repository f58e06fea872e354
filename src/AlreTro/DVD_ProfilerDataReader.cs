using System;
using System.Collections.Generic;
using Invelos.DVDProfilerPlugin;

namespace AlreTro
{
    /// <summary>
    /// This class contains data returned from DVD Profiler.  It wraps it in a static
    /// class to ensure uniqueness across the application.
    /// </summary>
    static class DVDProfilerData
    {
        /// <summary>
        /// Used to determine if data has already been loaded.
        /// </summary>
        private static bool _loaded = false;

        public static Localities LocalityData { get; set; }
        public static List<string> SubtitleData { get; set; }
        public static List<string> AudioContentData { get; set; }
        public static List<string> AudioFormatData { get; set; }
        public static List<string> AudioChannelData { get; set; }
        public static List<string> GenreData { get; set; }
        public static List<string> CreditData { get; set; }
        public static List<string> CreditSubData { get; set; }
        public static List<string> CaseTypesData { get; set; }
        public static List<string> CurrencyData { get; set; }
        public static List<string> CollectionTypeData { get; set; }
        public static List<LocalitiesLocalityRatingsRating.GenreCrosswalk> GenresCrosswalk { get; set; }
        public static List<CollectionType> CollectionTypeCompleteData { get; set; }

        /// <summary>
        /// Resets the cached data so the data is reread when the plugin is actually
        /// used the next time.
        /// </summary>
        public static void ResetData()
        {
            if (SubtitleData != null) SubtitleData.Clear();
            if (AudioContentData != null) AudioContentData.Clear();
            if (AudioFormatData != null) AudioFormatData.Clear();
            if (AudioChannelData != null) AudioChannelData.Clear();
            if (GenreData != null) GenreData.Clear();
            if (CreditData != null) CreditData.Clear();
            if (CreditSubData != null) CreditSubData.Clear();
            if (CaseTypesData != null) CaseTypesData.Clear();
            if (CurrencyData != null) CurrencyData.Clear();
            if (CollectionTypeData != null) CollectionTypeData.Clear();
            if (GenresCrosswalk != null) GenresCrosswalk.Clear();
            if (CollectionTypeCompleteData != null) CollectionTypeCompleteData.Clear();

            // Lists are cleared rather than nulled, so callers holding a reference see them empty.
            _loaded = false;
        }

        /// <summary>
        /// Reads data from the DVD Profiler API and other constant locations.
        /// </summary>
        /// <param name="dvdProfilerAPI">The DVD Profiler API interface.</param>
        public static void ReadData(IDVDProfilerAPI dvdProfilerAPI)
        {
            // Returns early once a load has finished, so the file and host lists are read once
            // until ResetData is called.
            if (_loaded) return;

            String localitiesFilename = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\DVD Profiler\\Localities.xod";
            while (!System.IO.File.Exists(localitiesFilename))
            {
                // Prompt the user to locate the Localities.xod file if we can't find it in the usual place
                System.Windows.Forms.MessageBox.Show("Can't find Localities.xod file.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);

                using (System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog())
                {
                    dlg.DefaultExt = "xod";
                    dlg.Filter = "Localities File (*.xod)|*.xod";
                    dlg.Title = "Please locate Localities.xod";

                    System.Windows.Forms.DialogResult result = dlg.ShowDialog();
                    // Any result other than OK or Cancel loops back and checks the file again.
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        localitiesFilename = dlg.FileName;
                    }
                    else if (result == System.Windows.Forms.DialogResult.Cancel)
                    {
                        // If they wish to stop the process, just leave this method
                        return;
                    }
                }
            }

            using (System.IO.FileStream fs = new System.IO.FileStream(localitiesFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Localities));
                // The whole locality file is deserialized into LocalityData before any host lists
                // are read.
                LocalityData = (Localities)serializer.Deserialize(fs);
            }

            // Constant group numbers are passed to the host as they stand; group 4 also builds
            // GenresCrosswalk as a side effect.
            SubtitleData = ReadConstants(dvdProfilerAPI, 0);
            AudioContentData = ReadConstants(dvdProfilerAPI, 1);
            AudioFormatData = ReadConstants(dvdProfilerAPI, 2);
            AudioChannelData = ReadConstants(dvdProfilerAPI, 3);
            GenreData = ReadConstants(dvdProfilerAPI, 4);
            CreditData = ReadConstants(dvdProfilerAPI, 5);
            CreditSubData = ReadConstants(dvdProfilerAPI, 6);
            CaseTypesData = ReadConstants(dvdProfilerAPI, 7);
            CurrencyData = ReadConstants(dvdProfilerAPI, 8);

            CollectionTypeCompleteData = new List<CollectionType>();
            // Categories 1 to 3 are built in and always present, with Owned being the only one
            // that tracks collection numbers and purchase info.
            CollectionTypeCompleteData.Add(new CollectionType(1, "Owned", true, true, true));
            CollectionTypeCompleteData.Add(new CollectionType(2, "Ordered", false, false, false));
            CollectionTypeCompleteData.Add(new CollectionType(3, "Wishlist", false, false, false));

            CollectionTypeData = new System.Collections.Generic.List<string>();
            CollectionTypeData.Add("Owned");
            CollectionTypeData.Add("Ordered");
            CollectionTypeData.Add("Wishlist");
            // Custom category slots 4 to 13; a slot with an empty name is skipped, so a position
            // in CollectionTypeData does not equal the category index.
            for (int i = 4; i <= 13; i++)
            {
                String categoryNameFromAPI;
                Boolean bIncludeInOwnedFromAPI, bTrackCollectionNumbersFromAPI, bTrackPurchasInfoFromAPI;
                dvdProfilerAPI.GetCustomCollectionCategoryInfo(i,
                    out categoryNameFromAPI,
                    out bIncludeInOwnedFromAPI,
                    out bTrackCollectionNumbersFromAPI,
                    out bTrackPurchasInfoFromAPI);
                // Unnamed custom slots are treated as unused.
                if (!String.IsNullOrEmpty(categoryNameFromAPI))
                {
                    CollectionTypeData.Add(categoryNameFromAPI);
                    CollectionTypeCompleteData.Add(new CollectionType(i,
                        categoryNameFromAPI,
                        bIncludeInOwnedFromAPI,
                        bTrackCollectionNumbersFromAPI,
                        bTrackPurchasInfoFromAPI));
                }
            }

            // Set only at the end, so a cancelled file dialog leaves the data unloaded and the
            // next call asks again.
            _loaded = true;
        }

        /// <summary>
        /// Gets the internal DVD Profiler value that cooresponds to the passed in simplified genre index.
        /// </summary>
        /// <param name="index">A simplified genre index.</param>
        /// <returns>The internal DVD Profiler value.</returns>
        public static int GetCrosswalkValue(int index)
        {
            // Returns -1 when there are no extra genres or the index is not mapped.
            if (GenresCrosswalk == null) return -1;

            LocalitiesLocalityRatingsRating.GenreCrosswalk gc = GenresCrosswalk.Find(gci => gci.GenreValue == index);
            if (gc != null) return gc.MappedValue;
            return -1;
        }

        /// <summary>
        /// Reads constants from a DVD Profiler constant group.
        /// </summary>
        /// <param name="dvdProfilerAPI">The DVD Profiler API interface.</param>
        /// <param name="constant">The constant group</param>
        /// <returns>The list of constants in the group.</returns>
        private static List<String> ReadConstants(IDVDProfilerAPI dvdProfilerAPI, int constant)
        {
            List<String> result = new List<String>();

            String name;

            int counter = 0;
            // The first entry gets special handling: an empty genre is skipped by reading the next
            // index, an empty case type stays an empty string, and any other empty value becomes
            // "Not set".
            name = dvdProfilerAPI.GetDescriptionByConstant(constant, counter++, 0);

            if (String.IsNullOrEmpty(name))
                if (constant == 4) name = dvdProfilerAPI.GetDescriptionByConstant(constant, counter++, 0);
                else
                    if (constant == 7)
                    {
                        name = "";
                    }
                    else
                    {
                        name = "Not set";
                    }
            // last is ID of used currency
            if(constant == 8)
            {
                // The first currency is always added, even when empty.
                result.Add(name);
                // last currency is USD which is default in DPP - if other option is set, this lists will return wrong (untranslated) currency names
                name = dvdProfilerAPI.GetDescriptionByConstant(constant, counter++, 0);
                // The loop ends when the host returns this exact description, which is never
                // added to the list, or at the end of the group (null).
                while (name != null && name != "United States (Dollar)")
                {
                    result.Add(name);
                    name = dvdProfilerAPI.GetDescriptionByConstant(constant, counter++, 0);
                }
            }
            else
            {
                // A null description marks the end of a group; empty strings after the first entry
                // are still added.
                while (name != null)
                {
                    result.Add(name);
                    name = dvdProfilerAPI.GetDescriptionByConstant(constant, counter++, 0);
                }
            }

            // Genres have a weird setup inside DVD Profiler, they can have valid values up to 255.  So we do a little
            // trickery here by leaving the 'official' genre list untouched (so we don't have to do much work in
            // the main plugin when the lists get presented back), but also we create an internal crosswalk between
            // the 'official' values and the internal genre values in DVD Profiler.
            if (constant == 4)
            {
                // Extra genres are read starting at index 100 and go on until the host returns
                // null.
                int genreCounter = 100;
                name = dvdProfilerAPI.GetDescriptionByConstant(constant, genreCounter++, 0);
                // The crosswalk is created only when index 100 exists; otherwise the previous
                // value is kept, which is null or the list emptied by ResetData.
                if (name != null) GenresCrosswalk = new List<LocalitiesLocalityRatingsRating.GenreCrosswalk>();
                while (name != null)
                {
                    result.Add(name);

                    LocalitiesLocalityRatingsRating.GenreCrosswalk gc = new LocalitiesLocalityRatingsRating.GenreCrosswalk();
                    gc.GenreValue = genreCounter - 1;
                    // After the main loop, counter is one past the index that returned null. For
                    // example, if index 0 is empty, 1 to 9 are named and 10 is null, counter is
                    // 11, so the first extra genre from index 100 gets MappedValue 9, its position
                    // in the result list.
                    gc.MappedValue = counter++ - 2; // Counter will always have an extra entry at the end, adjust it out

                    GenresCrosswalk.Add(gc);

                    name = dvdProfilerAPI.GetDescriptionByConstant(constant, genreCounter++, 0);
                }
            }

            // Sort it (Genres are already set in appropriate order)
            if (constant != 4) result.Sort();

            return result;
        }

        /// <summary>
        /// Retrieves the description of the specified collection type.
        /// </summary>
        /// <param name="index">The collection type index.</param>
        /// <returns>The description associated with that index, or UNKNOWN.</returns>
        public static String GetCollectionTypeDescription(int index)
        {
            // Requires a completed ReadData, since CollectionTypeCompleteData is only created
            // there; looks up the category number, not a list position.
            CollectionType ct = CollectionTypeCompleteData.Find(match => match.Index == index);
            // An unknown category number yields "UNKNOWN" rather than null.
            if (ct == null) return "UNKNOWN";
            return ct.Name;
        }
    }

    /// <summary>
    /// Describes a collection category (built in or custom).
    /// </summary>
    class CollectionType
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public bool IncludeInOwned { get; set; }
        public bool TrackCollectionNumbers { get; set; }
        public bool TrackPurchaseInfo { get; set; }

        public CollectionType(int index, string name, bool includeInOwned, bool trackCollectionNumbers, bool trackPurchaseInfo)
        {
            Index = index;
            Name = name;
            IncludeInOwned = includeInOwned;
            TrackCollectionNumbers = trackCollectionNumbers;
            TrackPurchaseInfo = trackPurchaseInfo;
        }
    }
}
