/*
 * Holds the locality and rating tables for a disc collection, plus simple per-title record types.
 * LocalitiesDod, Locality and Rating form a tree in which setting a count allocates the child
 * array. Names are stored as UTF-32 byte buffers and read or written as strings through Formatted.
 * The length and count properties write to static fields, so all instances of a class share one
 * value. Setting a Locality's Formatted also writes the name into the static Countries.Name table,
 * so LocalitiesDod.CntLocalities must be set first, and Code before Formatted.
 */
using System;
using System.Text;

namespace AlreTro
{
    public class Rating
    {
        public int Code;
        /// <summary>
        /// Shared by all Rating instances, because the cch property on any instance reads and
        /// writes this one static field.
        /// </summary>
        public static short cchv;
        public short cch { get { return cchv; } set { cchv = value; } }
        static UTF32Encoding encoding = new UTF32Encoding();
        /// <summary>
        /// UTF-32 uses four bytes per character, so setting "PG" makes Name 8 bytes long whatever
        /// cch holds.
        /// </summary>
        public string Formatted { get { return encoding.GetString(Name); } set { Name = encoding.GetBytes(value); } }
        /// <summary>
        /// Sized from cchv when the object is created; changing cch later does not resize this
        /// array.
        /// </summary>
        public Byte[] Name = new Byte[cchv];
    }
    public class Locality
    {
        public int dwUnknown;
        public int Code;
        public static Int16 cchv;
        public Int16 cch { get { return cchv; } set { cchv = value; } }
        public static Int32 CntRatingsv;
        static UTF32Encoding encoding = new UTF32Encoding();
        /// <summary>
        /// The setter also stores the name at Countries.Name[Code]. It throws if that array is
        /// still null or Code is outside its range.
        /// </summary>
        public string Formatted { get { return encoding.GetString(Name); } set { Name = encoding.GetBytes(value); Countries.Name[Code] = value; } }
        public Rating[] Ratings;
        /// <summary>
        /// Each set allocates a fresh Ratings array of nulls and discards the old one; the count
        /// itself is static and shared by every Locality.
        /// </summary>
        public Int32 CntRatings { get { return CntRatingsv; } set { CntRatingsv = value; Ratings= new Rating[CntRatingsv]; } }
        public Byte[] Name = new Byte[cchv];
    }
    public class Countries
    {
        public static String[] Name;
    }
    public class LocalitiesDod
    {
        public Int32 dwUnknown;
        public static Int32 CntLocalitiesv;
        /// <summary>
        /// Sizes both Localities and the static Countries.Name table to the new count; all elements
        /// start null.
        /// </summary>
        public Int32 CntLocalities { get { return CntLocalitiesv; } set { CntLocalitiesv = value; Localities = new Locality[CntLocalitiesv];Countries.Name = new string[CntLocalities]; } }
        public Locality[] Localities;
    }
    public class Plugin
    {
        /// <summary>
        /// Starts as 38 null entries.
        /// </summary>
        static public String[] Subtitle = new String[38];
        /// <summary>
        /// Index 0 is an empty string, so a code of 0 shows as blank; Audioform follows the same
        /// scheme.
        /// </summary>
        static public String[] Audiocont = {"","English", "French", "Spanish", "Japanese", "Mandarin", "Commentary", "Music Only", "Other" , "German" , "Italian" , "Russian" , "Dutch" , "Swedish" , "Norwegian" , "Danish" , "Finnish" , "Portuguese" , "Cantonese" , "Korean" , "Hindi" , "Polish" , "Arabic" , "Bulgarian" , "Czech" , "Greek" , "Hebrew" , "Hungarian" , "Tagalog" , "Romanian" , "Icelandic" , "Farsi" , "Turkish" };
        static public String[] Audioform = { "", "Dolby Digital Mono", "Dolby Digital Stereo", "Dolby Digital Surround", "Dolby Digital 5.0", "Dolby Digital 5.1", "Dolby Digital Surround EX", "Dolby Digital Plus", "Dolby Digital TrueHD", "DTS 5.1", "DTS ES (Matrixed)", "DTS ES (Discrete)", "DTS HD", "PCM Stereo", "PCM 5.1", "MPEG-2", "Other" };
        /// <summary>
        /// Unlike the other tables, index 0 here is a real currency symbol.
        /// </summary>
        static public String[] Currency = { "$", "ARP", "AUD", "BRL", "CAD", "CLP", "CNY", "DKK", "€", "£", "HKD", "ISK", "INR", "IDR", "ILS", "¥", "MXP", "NZD", "NOK", "PHP", "RUR", "SGD", "ZAR", "KRW", "SEK", "CHF", "TWD", "THB", "TRL" };
        public enum VIDSTD
        {
            NTSC = 0, PAL = 1
        };
        public enum WISHLIST
        {
            /// <summary>
            /// Numbering starts at 1, so 0 has no named level.
            /// </summary>
            VagueInterest=1,LikeToHaveIt, WantIt, ReallyWantIt, NeedIt
        };
        public enum LOCK
        {
            /// <summary>
            /// Values run on from 0 in order, which makes LOCK_MediaType equal to 22.
            /// </summary>
            LOCK_Entire = 0,
            LOCK_Covers ,
            LOCK_Title ,
            LOCK_Overview ,
           LOCK_Regions ,
            LOCK_Genres ,
           LOCK_SRP ,
            LOCK_Studios ,
            LOCK_DiscInformation ,
            LOCK_Cast ,
            LOCK_Crew ,
            LOCK_Features ,
            LOCK_AudioTracks ,
            LOCK_Subtitles ,
            LOCK_EasterEggs ,
            LOCK_RunningTime ,
            LOCK_ReleaseDate ,
            LOCK_ProductionYear ,
            LOCK_CaseType ,
            LOCK_VideoFormats ,
            LOCK_BoxSetContents ,
            LOCK_Rating ,
            LOCK_MediaType 
	};
    }
    public class Disc
    {
        public String descriptionSideA = "";
        public String descriptionSideB = "";
        public String discIDSideA = "";
        public String discIDSideB = "";
        public String labelSideA = "";
        public String labelSideB = "";
        public String dualLayeredSideA = "";
        public String dualLayeredSideB = "";
        public String location = "";
        public String slot = "";
        public String dualsided = "";
    }
    public class Review
    {
        public String Film = "";
        public String Video = "";
        public String Audio = "";
        public String Extras = "";
    }
    public class Boxset
    {
        /// <summary>
        /// Defaults to a single empty entry rather than to an empty array.
        /// </summary>
        public String[] contents = new String[]{""};
    }
    public class PurchaseInfo
    {
        public String PurchaseDate = "";
        public String PurchasePlace = "";
        public Boolean PurchasePlaceIsOnline = false;
        public String PurchasePlaceType = "";
        public String PurchasePlaceWebSite = "";
        public String PurchasePrice = "";
        public String PurchasePriceCurrency = "";
    }
    public class Mediatypes
    {
        public String MediaTypeDVD = "";
        public String MediaTypeHDDVD = "";
        public String MediaTypeBluRay = "";
        public String MediaTypeCustom = "";
        public String MediaTypeUltraHD = "";
    }
    public class Events
    {
        public String UserFirstName = "";
        public String UserLastName = "";
        public String EmailAddress = "";
        public String PhoneNumber = "";
        public String EventType = "";
        public String TimeStamp = "";
        public String Note = "";
    }
    public class Dimensions
    {
        public Boolean Dim2D = false;
        public Boolean Dim3DAnaglyph = false;
        public Boolean Dim3DBluRay = false;
    }

}
