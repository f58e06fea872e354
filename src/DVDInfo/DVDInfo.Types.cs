using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Xml.Serialization;
using Invelos.DVDProfilerPlugin;
using AxWMPLib;
using System.ComponentModel;
using System.Collections.Generic;

namespace DVDInfo
{	
	public partial class DVDInfo : System.Windows.Forms.Form
	{
        /// <summary>
        /// Static, so one DVD object is shared by every instance of this form for the life of the
        /// process.
        /// </summary>
        public static AlreTro.DVD newDVD = new AlreTro.DVD();
        /// <summary>
        /// Records the outcome of a scan: one overall exception plus per-file exceptions.
        /// </summary>
        public class ScanBDROMResult
        {
            /// <summary>
            /// Starts as a non-null exception saying the scan has not run, so a fresh result
            /// carries an error rather than null.
            /// </summary>
            public System.Exception ScanException = new Exception("Scan has not been run.");
            /// <summary>
            /// Keyed by string; Dictionary.Add throws on a duplicate key, so each key can hold only
            /// one exception.
            /// </summary>
            public System.Collections.Generic.Dictionary<string, System.Exception> FileExceptions =
                new System.Collections.Generic.Dictionary<string, System.Exception>();
        }

        /// <summary>
        /// Sorts ListView rows by the Tag of one subitem, not by its displayed text.
        /// </summary>
        public class ListViewColumnSorter : System.Collections.IComparer
        {
            /// <summary>
            /// Specifies the column to be sorted
            /// </summary>
            private int ColumnToSort;
            /// <summary>
            /// Specifies the order in which to sort (i.e. 'Ascending').
            /// </summary>
            private SortOrder OrderOfSort;
            /// <summary>
            /// Case insensitive comparer object
            /// </summary>
            private CaseInsensitiveComparer ObjectCompare;

            /// <summary>
            /// Class constructor.  Initializes various elements
            /// </summary>
            public ListViewColumnSorter()
            {
                // Initialize the column to '0'
                ColumnToSort = 0;

                // Initialize the sort order to 'none'
                OrderOfSort = SortOrder.None;

                // Initialize the CaseInsensitiveComparer object
                ObjectCompare = new CaseInsensitiveComparer();
            }

            /// <summary>
            /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
            /// </summary>
            /// <param name="x">First object to be compared</param>
            /// <param name="y">Second object to be compared</param>
            /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
            public int Compare(object x, object y)
            {
                // Both arguments must be ListViewItem or the casts throw. SortColumn must be a
                // valid subitem index in every row. Tags are compared case-insensitively when both
                // are strings; otherwise they must be mutually comparable, and a null tag sorts
                // before any value.
                int compareResult;
                ListViewItem listviewX, listviewY;

                // Cast the objects to be compared to ListViewItem objects
                listviewX = (ListViewItem)x;
                listviewY = (ListViewItem)y;

                // Compare the two items by the subitems' tags
                compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Tag,
                                                      listviewY.SubItems[ColumnToSort].Tag);

                // Calculate correct return value based on object comparison
                if (OrderOfSort == SortOrder.Ascending)
                {
                    // Ascending sort is selected, return normal result of compare operation
                    return compareResult;
                }
                else if (OrderOfSort == SortOrder.Descending)
                {
                    // Descending sort is selected, return negative result of compare operation
                    return (-compareResult);
                }
                else
                {
                    // Return '0' to indicate they are equal
                    return 0;
                }
            }

            /// <summary>
            /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
            /// </summary>
            public int SortColumn
            {
                // No range check, so a column past the row's subitems fails only when Compare
                // runs.
                set
                {
                    ColumnToSort = value;
                }
                get
                {
                    return ColumnToSort;
                }
            }

            /// <summary>
            /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
            /// </summary>
            public SortOrder Order
            {
                set
                {
                    OrderOfSort = value;
                }
                get
                {
                    return OrderOfSort;
                }
            }
        }

        /// <summary>
        /// Members take the values 0 to 6 in the order declared, so inserting one shifts every
        /// later value.
        /// </summary>
        public enum Layers
        {
            SingleLayer,
            DualLayer,
            TripleLayer,
            BDSingleLayer,
            BDDualLayer,
            BDTripleLayer,
            UnknownLayers
        }

        // Disc format types.
        public enum VideoDiscType
        {
            /// <summary>
            /// Each Description is a path that starts with a backslash, so it can be appended to a
            /// drive or folder root without adding a separator.
            /// </summary>
            [System.ComponentModel.Description("\\video_ts\\video_ts.ifo")]
            DVD,
            [System.ComponentModel.Description("\\bdmv\\index.bdmv")]
            Bluray,
            [System.ComponentModel.Description("\\adv_obj\\discid.dat")]
            HDDVD,
            [System.ComponentModel.Description("")]
            UnknownFormat,
        }

        internal enum PlayState
        {
            Init,
            Playing,
            Paused,
            Stopped
        }

        internal enum MenuMode
        {
            No,
            Buttons,
            Still
        }
        /// <summary>
        /// Shared across all instances. SortedList keys must be unique and non-null, so Add with an
        /// existing key throws.
        /// </summary>
        public static System.Collections.SortedList allratings = new SortedList();
        public static System.Collections.SortedList uniqueratings = new SortedList();
        public static System.Collections.SortedList duplicateratings = new SortedList();
        public static System.Collections.SortedList currencymap = new SortedList();

        public static string logText = "";
	}

    /// <summary>
    /// The field defaults describe a US-locale DVD, side A, with every nested part already created
    /// rather than null.
    /// </summary>
    public class DiscInfo
    {
        public string MediaType = "DVD";		//Type of media: DVD/D-VHS/HD DVD
        public string discID = "";			//value of the DVDxx global variable
        public string Side = "SideA";
        public string Label = "";		// Title as shown on DVD label
        public string UPC = "";			// Universal Product Code (EAN/UPC-A bar code as shown on the packaging/box)
        public string Layers = "";		// (1) DVD-x: one/two/three, (2) D-VHS: Single/Dual, (3) HD DVD: Single/Dual
        public string Locality = "United States";		//Geographical applicability of the region codes
        public string MainTitle = "";		//The longest title on the disc
        public string MPAARating = "";		//eg: PG, PG-13, R
        public string RatingOrg = "";
        public string ReleaseDate = ""; //year
        public string ReleasedBy = "";		//distributor
        public string Author = ""; //Author of the source material
        public string LeadPerformers = "";
        public string Director = "";
        public string Studio = "";	//Studio who produced the source material
        public string MediaCo = "";	//distributed by or on this media
        /// <summary>
        /// Video has its own FormatColor defaulting to 8; this one defaults to 0, and the two are
        /// separate fields.
        /// </summary>
        public int FormatColor = 0;
        public string Genre = "";
        public RunningTime Runningtime = new RunningTime();
        public Video video = new Video();		//Details of the video format
        public string ApectRatio = "";
        public Regions regions = new Regions();	//Which regions this disc can play in
        public Features features = new Features();		//The various bonus features that exist on the disc
        public Audio audio = new Audio();		//Discription of the audio tracks on the main title of the disc
        public Subtitles subtitles = new Subtitles();	//List of languages of the subtitles on the main title of the disc

    }

    /// <summary>
    /// Nothing keeps minutes or seconds below 60, so callers must split totals themselves: 125
    /// minutes is held as hours=2, minutes=5.
    /// </summary>
    public class RunningTime
    {
        public int hours = 0;
        public int minutes = 0;
        public int seconds = 0;
    }

    public class Video
    {
        public bool panscan = false;
        public bool pal = false;
        public bool ntsc = false;
        public bool enhanced16x9 = false;
        public bool fullscreen = false;
        public bool widescreen = false;
        public int FormatColor = 8;
        public bool Dim2D = false;
        public bool Dim3DAnaglyph = false;
        public bool Dim3DBluRay = false;
    }

    /// <summary>
    /// region1 to region8 are the numbered DVD regions; regionA to regionC are the Blu-ray letter
    /// regions.
    /// </summary>
    public class Regions
    {
        public bool region1 = false;
        public bool region2 = false;
        public bool region3 = false;
        public bool region4 = false;
        public bool region5 = false;
        public bool region6 = false;
        public bool region7 = false;
        public bool region8 = false;
        public bool regionA = false;
        public bool regionB = false;
        public bool regionC = false;
    }

    public class Features
    {
        public bool FEATURE_SceneAccess = false;            //scene index
        public bool FEATURE_Commentary = false;             //audio over the main feature
        public bool FEATURE_Trailer = false;                //theatrical trailer
        public bool FEATURE_Gallery = false;                //a gallery of marketing images, poster shots etc
        public bool FEATURE_DeletedScenes = false;          //deleted scenes
        public bool FEATURE_Documentary = false;            //a documentary about the film
        public bool FEATURE_ProductionNotes = false;        //production notes and storyboards etc
        public bool FEATURE_InteractiveGame = false;
        public bool FEATURE_DVDROMContent = false;
        public bool FEATURE_MultiAngle = false;
        public bool FEATURE_MusicVideos = false;
        public bool FEATURE_ClosedCaptioned = false;        //title is CC
        public bool FEATURE_THX = false;                    //disc meets THX Home Cinema
        public bool FEATURE_Interviews = false;             //additional interviews
        public bool FEATURE_StoryboardComps = false;        //storyboard comparisons with the main movie
        public bool FEATURE_Bloopers = false;
        public bool FEATURE_PIP = false;                    //additional content services in BluRay with Picture in Picture capabilities
        public bool FEATURE_BDLive = false;                 //additional content services in BluRay that require Internet connect
        public bool FEATURE_BonusTrailers = false;          //Bonus trailers on disc
        public bool FEATURE_DigitalCopy = false;            //Digital copy code on disc

        public string FEATURE_Other = "";
    }

    internal class DV
    {
        /// <summary>
        /// Rebuilds genrelist from the host's descriptions for constant 4. It clears the list
        /// first, so after a call the list holds only the genres found by this call. Keys are the
        /// constant numbers, not positions.
        /// </summary>
        internal static void Genres(ref IDVDInfo dvdid, ref IDVDProfilerAPI DVDAPI, ref SortedList genrelist)
        {
            int i = 1;

            genrelist.Clear();
            // Each description is fetched twice, once for the test and once for the add. The run
            // stops at the first null, so a gap in the numbering ends it even if later numbers
            // exist. If number 1 returns null, this run adds nothing.
            while (DVDAPI.GetDescriptionByConstant(4, i, 0) != null)
            {
                genrelist.Add(i, DVDAPI.GetDescriptionByConstant(4, i, 0));
                i++;
            }
            // A second run of numbers starts at 100. The first run must stop below 100; otherwise
            // key 100 is added again and SortedList.Add throws.
            i = 100;
            while (DVDAPI.GetDescriptionByConstant(4, i, 0) != null)
            {
                genrelist.Add(i, DVDAPI.GetDescriptionByConstant(4, i, 0));
                i++;
            }
        }

    }

    public class Audio
    {
        /// <summary>
        /// Starts as an empty array, not null, so Length and foreach work before any tracks are
        /// set.
        /// </summary>
        public Track[] tracks = new Track[0];
    }

    public class Subtitles
    {
        public string[] languages = new string[0];
    }

    public class Track
    {
        public string Country = "";
        public string Format = "";
        public string Channel = "";
        public int TitleRef = 0;
    }

    /// <summary>
    /// Each entry pairs a boxed int code at index 0 with a description string at index 1, so the
    /// code must be cast back to int when read.
    /// </summary>
    public class DVDRegions
    {
        public object[] Region0 = new object[]
        {
            0, "Informal term meaning 'worldwide'. Region 0 is not an official setting; discs that bear the region 0 symbol either have no flag set or have regions 1–6 flags set." };
        public object[] Region1 = new object[]
        {
            1,"United States, "
            + "Canada, "
            + "Bermuda, "
            + "U.S. territories"};
        public object[] Region2 = new object[]
        {
            2,"United Kingdom,"
            + "France,"
            + "Germany,"
            + "Sweden,"
            + "Denmark,"
            + "Norway,"
            + "Belgium,"
            + "Holland,"
            + "Austria,"
            + "Spain,"
            + "Portugal," 
            + "Italy,"
            + "Greece,"
            + "Middle East,"
            + "Egypt,"
            + "Japan,"
            + "South Africa,"
            + "Swaziland,"
            + "Lesotho,"
            + "Greenland,"
            + "French Overseas departments and territories"};
        public object[] Region3 = new object[]
        {
            3,"Southeast Asia," 
            + "South Korea,"
            + "Republic of China,"
            + "Taiwan,"
            + "Hong Kong,"
            + "Macau"};
        public object[] Region4 = new object[]
        {
            4,"Mexico,"
            + "South America,"
            + "Central America," 
            + "Caribbean,"
            + "New Zealand,"
            + "Australia,"
            + "Papua New Guinea and much of Oceania"};
        public object[] Region5 = new object[]
        {
            5,"Pakistan,"
            + "India,"
            + "Afghanistan,"
            + "Sri Lanka,"
            + "Ukraine,"
            + "Belarus,"
            + "Russia,"
            + "Africa,"
            + "Central Asia,"
            + "South Asia,"
            + "Mongolia,"
            + "North Korea"};
        public object[] Region6 = new object[]
        {
          6, "China" };
        public object[] Region7 = new object[]
        {
          7, "Reserved for future use, MPAA-related DVDs and 'media copies' of pre-releases in Asia)" };
        public object[] Region8 = new object[]
        {
          8, "International venues such as aircraft, cruise ships, etc." };

        /// <summary>
        /// Uses code 9, the value after the last numbered region, to stand for all regions.
        /// </summary>
        public object[] RegionAll = new object[]
        {
           9, "All"};

    }

}
