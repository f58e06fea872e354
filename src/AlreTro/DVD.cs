// AlreTro.DVD: the profile that BuildDVD fills, read by ProfileCopy, ProfileUpdate, CopyRatings and the XML export.
using System;
using System.Globalization;

namespace AlreTro
{
    /// <summary>
    /// Holds a profile built from the window's fields. The getters mirror the host's profile
    /// getters, so ProfileCopy and ProfileUpdate can hand their results to the host's setters.
    /// A value that BuildDVD never sets gives empty, zero or false.
    /// </summary>
    public class DVD
    {
        /// <summary>
        /// A crew member. A value type, so BuildDVD fills the elements of a new array in place.
        /// </summary>
        public struct Crew
        {
            public String FirstName;
            public String LastName;
            /// <summary>
            /// The host's description of the credit type, e.g. "Direction".
            /// </summary>
            public String CreditType;
            /// <summary>
            /// The host's description of the credit subtype, e.g. "Director".
            /// </summary>
            public String CreditSubtype;
        }

        /// <summary>
        /// A cast member, a value type like Crew.
        /// </summary>
        public struct Actor
        {
            public String FirstName;
            public String LastName;
        }

        public String ID = "";
        public String UPC = "";
        /// <summary>
        /// The host's locality number as text, e.g. "0" for the United States.
        /// </summary>
        public String Locality = "";
        /// <summary>
        /// 1 Owned, 2 Ordered, 3 Wish List, 4 and up the custom categories.
        /// </summary>
        public int CollectionType = 0;
        public int CountAs = 0;
        public String Title = "";
        public String SortTitle = "";
        /// <summary>
        /// Minutes, as text.
        /// </summary>
        public String RunTime = "";
        public String ReleaseDate = "";
        public String Rating = "";
        public int RatingSystem = 0;
        public String RatingDetails = "";
        public String[] Genres = new String[0];
        public Mediatypes MediaTypes = new Mediatypes();
        public Disc[] discs = new Disc[0];
        public Events[] events = new Events[0];
        public Review review = new Review();
        public Boxset boxset = new Boxset();
        public PurchaseInfo purchaseinfo = new PurchaseInfo();
        /// <summary>
        /// The 20 feature flags as "True" or "False", in the host's feature order.
        /// </summary>
        public String[] Features = new String[20];
        public String OtherFeatures = "";
        /// <summary>
        /// One entry per audio track, as the host's descriptions.
        /// </summary>
        public String[] AudioContent = new String[0];
        public String[] AudioFormat = new String[0];
        public String[] AudioChannels = new String[0];
        public String[] Subtitles = new String[0];
        /// <summary>
        /// Six slots for regions 1 to 6; an empty slot is a region not set.
        /// </summary>
        public String[] Regions = new String[0];
        public Boolean RegionA = false;
        public Boolean RegionB = false;
        public Boolean RegionC = false;
        public String FormatVideoStandard = "";
        public String FormatPanAndScan = "";
        public String FormatFullFrame = "";
        public String Format16X9 = "";
        public String FormatLetterBox = "";
        public String FormatAspectRatio = "";
        public String FormatDualSided = "";
        public String FormatDualLayered = "";
        /// <summary>
        /// Color flags: 8 color, 16 black and white, 32 colorized, 64 mixed.
        /// </summary>
        public int formatcolor = 0;
        public Dimensions dimensions = new Dimensions();
        public String[] Studios = new String[0];
        /// <summary>
        /// Starts with one empty slot, which BuildDVD fills when the form names one company.
        /// </summary>
        public String[] MediaCompanies = new String[] { "" };
        public Actor[] actors = new Actor[0];
        public Crew[] crew = new Crew[0];

        // Identity and collection

        public String GetProfileID()
        {
            return this.ID;
        }

        public String GetTitle()
        {
            return this.Title;
        }

        public String GetSortTitle()
        {
            return this.SortTitle;
        }

        public String GetOriginalTitle()
        {
            return "";
        }

        public String GetCollectionNumber()
        {
            return "";
        }

        public int GetCollectionType()
        {
            return this.CollectionType;
        }

        public int GetCountAs()
        {
            return this.CountAs;
        }

        public int GetWishPriority()
        {
            return 0;
        }

        public bool GetExclusion(int id)
        {
            return false;
        }

        public bool GetLockByID(int id)
        {
            return false;
        }

        public bool GetChangesMadeIndicator()
        {
            return false;
        }

        public DateTime GetLastEdited()
        {
            return new DateTime();
        }

        public DateTime GetLoanDue()
        {
            return new DateTime();
        }

        public String GetNotes()
        {
            return "";
        }

        public String GetOverview()
        {
            return "";
        }

        public String GetEasterEggs()
        {
            return "";
        }

        public String GetEdition()
        {
            return "";
        }

        public int GetCaseID()
        {
            return 0;
        }

        public int GetCountryOfOrigin()
        {
            return 0;
        }

        public int GetProductionYear()
        {
            return 0;
        }

        public DateTime GetDVDReleaseDate()
        {
            return ToDate(this.ReleaseDate);
        }

        public int GetRuntime()
        {
            return ToNumber(this.RunTime);
        }

        public String GetCoverImageFilename(bool front, bool thumbnail)
        {
            return "";
        }

        public int GetTagCount()
        {
            return 0;
        }

        public String GetTagByIndex(int index)
        {
            return "";
        }

        // Rating

        public String GetFormattedRating()
        {
            return this.Rating ?? "";
        }

        public String GetRatingDescription()
        {
            return this.RatingDetails;
        }

        /// <summary>
        /// The rating system, age and variant, looked up in the localities data by the rating's
        /// name; zero where the localities are not read or the rating is not found.
        /// </summary>
        public void GetRating(out int ratingSystem, out int ratingAge, out int ratingVariant)
        {
            ratingSystem = this.RatingSystem;
            ratingAge = 0;
            ratingVariant = 0;
            int locality;
            if (DVDProfilerData.LocalityData == null || !int.TryParse(this.Locality, out locality))
                return;
            string system = DVDProfilerData.LocalityData.GetRatingSystem(locality, this.RatingSystem);
            string age, variant;
            DVDProfilerData.LocalityData.GetRatingInfo(this.Locality, system, this.GetFormattedRating(), out age, out variant);
            ratingAge = ToNumber(age);
            ratingVariant = ToNumber(variant);
        }

        // Format

        public void GetMediaTypes(out bool dvd, out bool hddvd, out bool bluray, out bool ultrahd)
        {
            dvd = IsTrue(this.MediaTypes.MediaTypeDVD);
            hddvd = IsTrue(this.MediaTypes.MediaTypeHDDVD);
            bluray = IsTrue(this.MediaTypes.MediaTypeBluRay);
            ultrahd = IsTrue(this.MediaTypes.MediaTypeUltraHD);
        }

        public void GetCustomMediaType(out string custom)
        {
            custom = this.MediaTypes.MediaTypeCustom;
        }

        public void GetDimensions(out bool dim2D, out bool dim3DAnaglyph, out bool dim3DBluRay)
        {
            dim2D = this.dimensions.Dim2D;
            dim3DAnaglyph = this.dimensions.Dim3DAnaglyph;
            dim3DBluRay = this.dimensions.Dim3DBluRay;
        }

        public String GetAspectRatio()
        {
            return this.FormatAspectRatio;
        }

        /// <summary>
        /// The standard as the host numbers it: 0 NTSC, 1 PAL.
        /// </summary>
        public int GetVideoStandard()
        {
            return (int)(this.FormatVideoStandard == "PAL" ? Plugin.VIDSTD.PAL : Plugin.VIDSTD.NTSC);
        }

        public bool GetFormatAnamorphic()
        {
            return IsTrue(this.Format16X9);
        }

        public bool GetFormatFullFrame()
        {
            return IsTrue(this.FormatFullFrame);
        }

        public bool GetFormatPanScan()
        {
            return IsTrue(this.FormatPanAndScan);
        }

        public bool GetFormatWidescreen()
        {
            return IsTrue(this.FormatLetterBox);
        }

        /// <summary>
        /// id counts from 1; slot id - 1 holds the region, or "" when it is not set.
        /// </summary>
        public bool GetRegionByID(int id)
        {
            return id >= 1 && id <= this.Regions.Length && !String.IsNullOrEmpty(this.Regions[id - 1]);
        }

        public void GetBDRegions(out bool a, out bool b, out bool c)
        {
            a = this.RegionA;
            b = this.RegionB;
            c = this.RegionC;
        }

        public bool GetFeatureByID(int id)
        {
            return id >= 0 && id < this.Features.Length && IsTrue(this.Features[id]);
        }

        // Genres, audio and subtitles

        /// <summary>
        /// The host's code of genre index (from 1): its place in the host's genre list, through
        /// the crosswalk for the genres numbered from 100; 0 for a genre not in the list.
        /// </summary>
        public int GetGenre(int index)
        {
            int position = 0;
            if (index < 1 || index > this.Genres.Length || DVDProfilerData.GenreData == null)
                return 0;
            if (!DVDInfo.DVDInfo.StrToInt(DVDProfilerData.GenreData.ToArray(), this.Genres[index - 1], ref position))
                return 0;
            if (DVDProfilerData.GenresCrosswalk != null)
            {
                LocalitiesLocalityRatingsRating.GenreCrosswalk gc = DVDProfilerData.GenresCrosswalk.Find(g => g.MappedValue == position);
                if (gc != null)
                    return gc.GenreValue;
            }
            // The list leaves out the host's empty genre 0, so place p is genre p + 1.
            return position + 1;
        }

        /// <summary>
        /// Track index counts from 1; each text becomes the host's code for it.
        /// </summary>
        public void GetAudioTrack(int index, out int content, out int format, out int channels)
        {
            content = HostCode(1, Item(this.AudioContent, index - 1));
            format = HostCode(2, Item(this.AudioFormat, index - 1));
            channels = HostCode(3, Item(this.AudioChannels, index - 1));
        }

        public int GetSubtitleCount()
        {
            return this.Subtitles.Length;
        }

        public String GetSubtitleByIndex(int index)
        {
            return Item(this.Subtitles, index);
        }

        // Studios and media companies (index from 1)

        public String GetStudio(int index)
        {
            return Item(this.Studios, index - 1);
        }

        public String GetMediaCompany(int index)
        {
            return Item(this.MediaCompanies, index - 1);
        }

        // Cast and crew

        public int GetCastCount()
        {
            return this.actors.Length;
        }

        public void GetCastByIndex(int index, out string firstName, out string middleName, out string lastName, out int birthYear, out string role, out string creditedAs, out bool voice, out bool uncredited)
        {
            firstName = this.actors[index].FirstName ?? "";
            middleName = "";
            lastName = this.actors[index].LastName ?? "";
            birthYear = 0;
            role = "";
            creditedAs = "";
            voice = false;
            uncredited = false;
        }

        /// <summary>
        /// The profile holds no dividers: an entry without names gives no caption and type 0.
        /// </summary>
        public void GetCastDivderByIndex(int index, out string caption, out int dividerType)
        {
            caption = "";
            dividerType = 0;
        }

        public int GetCrewCount()
        {
            return this.crew.Length;
        }

        /// <summary>
        /// The credit type and subtype become the host's codes for their descriptions.
        /// </summary>
        public void GetCrewByIndex(int index, out string firstName, out string middleName, out string lastName, out int birthYear, out int creditType, out int creditSubtype, out string creditedAs)
        {
            firstName = this.crew[index].FirstName ?? "";
            middleName = "";
            lastName = this.crew[index].LastName ?? "";
            birthYear = 0;
            creditType = HostCode(5, this.crew[index].CreditType);
            creditSubtype = HostCode(6, this.crew[index].CreditSubtype);
            creditedAs = "";
        }

        public void GetCrewDivderByIndex(int index, out string caption, out int dividerType, out int creditType)
        {
            caption = "";
            dividerType = 0;
            creditType = 0;
        }

        // Discs, events, box set, review and purchase

        public int GetDiscCount()
        {
            return this.discs.Length;
        }

        public void GetDiscByIndex(int index, out string descriptionSideA, out string descriptionSideB, out string discIDSideA, out string discIDSideB, out string labelSideA, out string labelSideB, out bool dualLayeredSideA, out bool dualLayeredSideB, out string location, out string slot)
        {
            Disc disc = this.discs[index];
            descriptionSideA = disc.descriptionSideA;
            descriptionSideB = disc.descriptionSideB;
            discIDSideA = disc.discIDSideA;
            discIDSideB = disc.discIDSideB;
            labelSideA = disc.labelSideA;
            labelSideB = disc.labelSideB;
            dualLayeredSideA = IsTrue(disc.dualLayeredSideA);
            dualLayeredSideB = IsTrue(disc.dualLayeredSideB);
            location = disc.location;
            slot = disc.slot;
        }

        public int GetEventCount()
        {
            return this.events.Length;
        }

        /// <summary>
        /// The event type is held as the host's number in text; the time stamp as a date in text.
        /// </summary>
        public void GetEventByIndex(int index, out string firstName, out string lastName, out int eventType, out DateTime timeStamp, out string note)
        {
            Events ev = this.events[index];
            firstName = ev.UserFirstName;
            lastName = ev.UserLastName;
            eventType = ToNumber(ev.EventType);
            timeStamp = ToDate(ev.TimeStamp);
            note = ev.Note;
        }

        /// <summary>
        /// Boxset starts with one empty entry; empty entries are no content.
        /// </summary>
        public int GetBoxSetContentCount()
        {
            return Array.FindAll(this.boxset.contents, c => !String.IsNullOrEmpty(c)).Length;
        }

        public String GetBoxSetContentByIndex(int index)
        {
            return Array.FindAll(this.boxset.contents, c => !String.IsNullOrEmpty(c))[index];
        }

        public void GetReview(out int film, out int video, out int audio, out int extras)
        {
            film = ToNumber(this.review.Film);
            video = ToNumber(this.review.Video);
            audio = ToNumber(this.review.Audio);
            extras = ToNumber(this.review.Extras);
        }

        public bool PurchasePriceIsEmpty()
        {
            return String.IsNullOrEmpty(this.purchaseinfo.PurchasePrice);
        }

        public double GetPurchasePriceValue()
        {
            double price;
            if (!double.TryParse(this.purchaseinfo.PurchasePrice, NumberStyles.Any, CultureInfo.InvariantCulture, out price))
                price = 0;
            return price;
        }

        /// <summary>
        /// The currency's place in Plugin.Currency, e.g. 0 for "$"; 0 when not in the list.
        /// </summary>
        public int GetPurchasePriceCurrency()
        {
            int code = 0;
            if (!DVDInfo.DVDInfo.StrToInt(Plugin.Currency, this.purchaseinfo.PurchasePriceCurrency, ref code))
                code = 0;
            return code;
        }

        public String GetPurchasePlace()
        {
            return this.purchaseinfo.PurchasePlace;
        }

        public bool GetPurchasePlaceIsOnline()
        {
            return this.purchaseinfo.PurchasePlaceIsOnline;
        }

        public String GetPurchasePlaceWebsite()
        {
            return this.purchaseinfo.PurchasePlaceWebSite;
        }

        public DateTime GetPurchaseDate()
        {
            return ToDate(this.purchaseinfo.PurchaseDate);
        }

        public int GetSRPCurrency()
        {
            return 0;
        }

        public double GetSRPValue()
        {
            return 0;
        }

        // Helpers

        /// <summary>
        /// The host's code for a description in a constant group; 0 for no text or no host.
        /// </summary>
        private static int HostCode(int group, string text)
        {
            if (String.IsNullOrEmpty(text) || AlreTro.DVDProfilerAPI == null)
                return 0;
            return AlreTro.DVDProfilerAPI.GetConstantByDescription(group, text);
        }

        private static string Item(string[] list, int index)
        {
            return index >= 0 && index < list.Length && list[index] != null ? list[index] : "";
        }

        private static bool IsTrue(string text)
        {
            return String.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
        }

        private static int ToNumber(string text)
        {
            int number;
            return int.TryParse(text, out number) ? number : 0;
        }

        private static DateTime ToDate(string text)
        {
            DateTime date;
            return DateTime.TryParse(text, out date) ? date : new DateTime();
        }
    }
}
