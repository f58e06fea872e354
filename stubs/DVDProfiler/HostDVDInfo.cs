// Stand-in for the host's profile: keeps every value set on it and gives it back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Invelos.DVDProfilerPlugin
{
    /// <summary>
    /// One element of a profile with attributes, e.g. an actor, a disc or an audio track.
    /// </summary>
    public class HostEntry
    {
        public readonly string Name;
        public readonly List<KeyValuePair<string, object>> Attributes = new List<KeyValuePair<string, object>>();

        /// <summary>
        /// pairs: attribute name, value, attribute name, value, ...
        /// </summary>
        public HostEntry(string name, params object[] pairs)
        {
            this.Name = name;
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                this.Attributes.Add(new KeyValuePair<string, object>((string)pairs[i], pairs[i + 1]));
            }
        }

        public object this[string key]
        {
            get
            {
                foreach (KeyValuePair<string, object> pair in this.Attributes)
                {
                    if (pair.Key == key)
                        return pair.Value;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// A profile. Each value is stored under its XML element name: a plain value, a HostEntry,
    /// or a list of HostEntry for the collections (cast, discs, genres by index, ...).
    /// </summary>
    public class HostDVDInfo : IDVDInfo
    {
        // Element names in the order first set, so the XML follows the order of the calls.
        private readonly List<string> names = new List<string>();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// The stored value of an element, or null when it was never set.
        /// </summary>
        public object GetValue(string name)
        {
            object value;
            return this.values.TryGetValue(name, out value) ? value : null;
        }

        private void Put(string name, object value)
        {
            if (!this.values.ContainsKey(name))
                this.names.Add(name);
            this.values[name] = value;
        }

        private List<HostEntry> Entries(string name)
        {
            List<HostEntry> list = this.GetValue(name) as List<HostEntry>;
            if (list == null)
            {
                list = new List<HostEntry>();
                this.Put(name, list);
            }
            return list;
        }

        // A profile holds a name in such a list at most once: adding it again changes nothing.
        private void AddOnce(string list, string element, string name)
        {
            List<HostEntry> entries = this.Entries(list);
            if (!entries.Exists(entry => (string)entry["Name"] == name))
                entries.Add(new HostEntry(element, "Name", name));
        }

        /// <summary>
        /// Stores an entry whose first attribute is "Index", replacing the one with that index
        /// and keeping the list in index order.
        /// </summary>
        private void PutSlot(string name, HostEntry entry)
        {
            List<HostEntry> list = this.Entries(name);
            int index = (int)entry["Index"];
            list.RemoveAll(e => (int)e["Index"] == index);
            int at = list.FindIndex(e => (int)e["Index"] > index);
            list.Insert(at < 0 ? list.Count : at, entry);
        }

        private string GetString(string name)
        {
            return this.GetValue(name) as string ?? "";
        }

        // Identity and XML

        public string GetProfileID()
        {
            return this.GetValue("ID") as string;
        }

        public void SetProfileID(string profileID)
        {
            this.Put("ID", profileID);
        }

        /// <summary>
        /// The profile as one DVD element; with full false only its ID and title.
        /// </summary>
        public string GetXML(bool full)
        {
            StringBuilder text = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            settings.IndentChars = "  ";
            using (XmlWriter writer = XmlWriter.Create(text, settings))
            {
                writer.WriteStartElement("DVD");
                writer.WriteElementString("ID", this.GetProfileID() ?? "");
                foreach (string name in this.names)
                {
                    if (name == "ID" || (!full && name != "Title"))
                        continue;
                    object value = this.values[name];
                    if (value is List<HostEntry>)
                    {
                        writer.WriteStartElement(name);
                        foreach (HostEntry entry in (List<HostEntry>)value)
                        {
                            WriteEntry(writer, entry.Name, entry);
                        }
                        writer.WriteEndElement();
                    }
                    else if (value is HostEntry)
                    {
                        WriteEntry(writer, name, (HostEntry)value);
                    }
                    else
                    {
                        writer.WriteElementString(name, Format(value));
                    }
                }
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        private static void WriteEntry(XmlWriter writer, string name, HostEntry entry)
        {
            writer.WriteStartElement(name);
            foreach (KeyValuePair<string, object> pair in entry.Attributes)
            {
                writer.WriteAttributeString(pair.Key, Format(pair.Value));
            }
            writer.WriteEndElement();
        }

        private static string Format(object value)
        {
            if (value == null)
                return "";
            if (value is bool)
                return (bool)value ? "true" : "false";
            if (value is DateTime)
                return ((DateTime)value).ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        // Titles and general values

        public void SetTitle(string title)
        {
            this.Put("Title", title);
        }

        public void SetOriginalTitle(string title)
        {
            this.Put("OriginalTitle", title);
        }

        public void SetSortTitle(string title)
        {
            this.Put("SortTitle", title);
        }

        public void SetEdition(string edition)
        {
            this.Put("Edition", edition);
        }

        public void SetCollectionNumber(string number)
        {
            this.Put("CollectionNumber", number);
        }

        public void SetCollectionType(int collectionType)
        {
            this.Put("CollectionType", collectionType);
        }

        public void SetCountAs(int count)
        {
            this.Put("CountAs", count);
        }

        public void SetWishPriority(int priority)
        {
            this.Put("WishPriority", priority);
        }

        public void SetChangesMadeIndicator(bool changed)
        {
            this.Put("ChangesMade", changed);
        }

        public void SetContributableChangesMade(bool changed)
        {
            this.Put("ContributableChangesMade", changed);
        }

        public void SetNotes(string notes)
        {
            this.Put("Notes", notes);
        }

        public void SetOverview(string overview)
        {
            this.Put("Overview", overview);
        }

        public void SetEasterEggs(string easterEggs)
        {
            this.Put("EasterEggs", easterEggs);
        }

        public void SetExclusion(int id, bool excluded)
        {
            this.PutSlot("Exclusions", new HostEntry("Exclusion", "Index", id, "Value", excluded));
        }

        public void SetLockByID(int id, bool locked)
        {
            this.PutSlot("Locks", new HostEntry("Lock", "Index", id, "Value", locked));
        }

        public void AddTag(string tag)
        {
            this.AddOnce("Tags", "Tag", tag);
        }

        // Rating

        public void SetRating(int ratingSystem, int ratingAge, int ratingVariant)
        {
            this.Put("Rating", new HostEntry("Rating", "System", ratingSystem, "Age", ratingAge, "Variant", ratingVariant));
        }

        public void GetRating(out int ratingSystem, out int ratingAge, out int ratingVariant)
        {
            HostEntry rating = this.GetValue("Rating") as HostEntry;
            ratingSystem = rating == null ? 0 : (int)rating["System"];
            ratingAge = rating == null ? 0 : (int)rating["Age"];
            ratingVariant = rating == null ? 0 : (int)rating["Variant"];
        }

        public void SetRatingDescription(string description)
        {
            this.Put("RatingDescription", description);
        }

        public string GetRatingDescription()
        {
            return this.GetString("RatingDescription");
        }

        // Format

        public void SetColorType(int colorType)
        {
            this.Put("ColorType", colorType);
        }

        public void SetDimensions(bool dim2D, bool dim3DAnaglyph, bool dim3DBluRay)
        {
            this.Put("Dimensions", new HostEntry("Dimensions", "Dim2D", dim2D, "Dim3DAnaglyph", dim3DAnaglyph, "Dim3DBluRay", dim3DBluRay));
        }

        public void SetMediaTypes(bool dvd, bool hddvd, bool bluray, bool ultrahd)
        {
            this.Put("MediaTypes", new HostEntry("MediaTypes", "DVD", dvd, "HDDVD", hddvd, "BluRay", bluray, "UltraHD", ultrahd));
        }

        public void SetCustomMediaType(string mediaType)
        {
            this.Put("CustomMediaType", mediaType);
        }

        public void SetAspectRatio(string aspectRatio)
        {
            this.Put("FormatAspectRatio", aspectRatio);
        }

        public void SetVideoStandard(int standard)
        {
            this.Put("FormatVideoStandard", standard);
        }

        public void SetFormatAnamorphic(bool value)
        {
            this.Put("FormatAnamorphic", value);
        }

        public void SetFormatFullFrame(bool value)
        {
            this.Put("FormatFullFrame", value);
        }

        public void SetFormatPanScan(bool value)
        {
            this.Put("FormatPanAndScan", value);
        }

        public void SetFormatWidescreen(bool value)
        {
            this.Put("FormatWidescreen", value);
        }

        public void SetRegionByID(int region, bool value)
        {
            this.PutSlot("Regions", new HostEntry("Region", "Index", region, "Value", value));
        }

        public void SetBDRegions(bool a, bool b, bool c)
        {
            this.Put("BDRegions", new HostEntry("BDRegions", "A", a, "B", b, "C", c));
        }

        // Dates, origin, review

        public void SetCountryOfOrigin(int index, int country)
        {
            this.PutSlot("CountriesOfOrigin", new HostEntry("CountryOfOrigin", "Index", index, "Value", country));
        }

        public void SetProductionYear(int year)
        {
            this.Put("ProductionYear", year);
        }

        public void SetDVDReleaseDate(DateTime date)
        {
            this.Put("Released", date);
        }

        public void SetRuntime(int minutes)
        {
            this.Put("RunningTime", minutes);
        }

        public void SetLastEdited(DateTime date)
        {
            this.Put("LastEdited", date);
        }

        public void SetLoanDue(DateTime date)
        {
            this.Put("LoanDue", date);
        }

        public void SetCaseID(int caseType)
        {
            this.Put("CaseType", caseType);
        }

        public void SetReview(int film, int video, int audio, int extras)
        {
            this.Put("Review", new HostEntry("Review", "Film", film, "Video", video, "Audio", audio, "Extras", extras));
        }

        // Purchase

        public void SetPurchasePriceValue(double value)
        {
            this.Put("PurchasePrice", value);
        }

        public void SetPurchasePriceCurrency(int currency)
        {
            this.Put("PurchasePriceCurrency", currency);
        }

        public void SetPurchasePlace(string place)
        {
            this.Put("PurchasePlace", place);
        }

        public void SetPurchasePlaceIsOnline(bool online)
        {
            this.Put("PurchasePlaceIsOnline", online);
        }

        public void SetPurchasePlaceWebsite(string website)
        {
            this.Put("PurchasePlaceWebsite", website);
        }

        public void SetPurchaseDate(DateTime date)
        {
            this.Put("PurchaseDate", date);
        }

        public void SetSRPValue(double value)
        {
            this.Put("SRP", value);
        }

        public void SetSRPCurrency(int currency)
        {
            this.Put("SRPCurrency", currency);
        }

        // Audio, subtitles, features, genres, companies

        public void SetAudioTrack(int index, int content, int format, int channels)
        {
            this.PutSlot("Audio", new HostEntry("AudioTrack", "Index", index, "Content", content, "Format", format, "Channels", channels));
        }

        public void AddSubtitle(string subtitle)
        {
            this.AddOnce("Subtitles", "Subtitle", subtitle);
        }

        public void SetFeatureByID(int id, bool value)
        {
            this.PutSlot("Features", new HostEntry("Feature", "Index", id, "Value", value));
        }

        public void SetOtherFeatures(string features)
        {
            this.Put("OtherFeatures", features);
        }

        public void SetGenre(int index, int genre)
        {
            this.PutSlot("Genres", new HostEntry("Genre", "Index", index, "Value", genre));
        }

        public void SetStudio(int index, string studio)
        {
            this.PutSlot("Studios", new HostEntry("Studio", "Index", index, "Name", studio));
        }

        public void SetMediaCompany(int index, string company)
        {
            this.PutSlot("MediaCompanies", new HostEntry("MediaCompany", "Index", index, "Name", company));
        }

        // Cast and crew

        public void ClearCast()
        {
            this.Entries("Actors").Clear();
        }

        public void AddCast(string firstName, string middleName, string lastName, int birthYear, string role, string creditedAs, bool voice, bool uncredited, bool puppeteer)
        {
            this.Entries("Actors").Add(new HostEntry("Actor", "FirstName", firstName, "MiddleName", middleName, "LastName", lastName,
                "BirthYear", birthYear, "Role", role, "CreditedAs", creditedAs, "Voice", voice, "Uncredited", uncredited, "Puppeteer", puppeteer));
        }

        public void AddCastDivider(string caption, int dividerType)
        {
            this.Entries("Actors").Add(new HostEntry("Divider", "Caption", caption, "Type", dividerType));
        }

        public void ClearCrew()
        {
            this.Entries("Credits").Clear();
        }

        public void AddCrew(string firstName, string middleName, string lastName, int birthYear, int creditType, int creditSubtype, string creditedAs)
        {
            this.Entries("Credits").Add(new HostEntry("Credit", "FirstName", firstName, "MiddleName", middleName, "LastName", lastName,
                "BirthYear", birthYear, "CreditType", creditType, "CreditSubtype", creditSubtype, "CreditedAs", creditedAs));
        }

        public void AddCrewDivider(string caption, int dividerType, int creditType)
        {
            this.Entries("Credits").Add(new HostEntry("Divider", "Caption", caption, "Type", dividerType, "CreditType", creditType));
        }

        // Discs and events

        public void AddDisc(string descriptionSideA, string descriptionSideB, string discIDSideA, string discIDSideB, string labelSideA, string labelSideB, bool dualLayeredSideA, bool dualLayeredSideB, string location, string slot)
        {
            this.Entries("Discs").Add(new HostEntry("Disc", "DescriptionSideA", descriptionSideA, "DescriptionSideB", descriptionSideB,
                "DiscIDSideA", discIDSideA, "DiscIDSideB", discIDSideB, "LabelSideA", labelSideA, "LabelSideB", labelSideB,
                "DualLayeredSideA", dualLayeredSideA, "DualLayeredSideB", dualLayeredSideB, "Location", location, "Slot", slot));
        }

        public void AddEvent(string firstName, string lastName, int eventType, DateTime timeStamp, string note)
        {
            this.Entries("Events").Add(new HostEntry("Event", "FirstName", firstName, "LastName", lastName,
                "EventType", eventType, "Timestamp", timeStamp, "Note", note));
        }

        // Box set

        public void AddBoxSetContent(string profileID)
        {
            this.Entries("BoxSet").Add(new HostEntry("Contents", "ProfileID", profileID));
        }

        public int GetBoxSetContentCount()
        {
            List<HostEntry> list = this.GetValue("BoxSet") as List<HostEntry>;
            return list == null ? 0 : list.Count;
        }

        public string GetBoxSetContentByIndex(int index)
        {
            return (string)((List<HostEntry>)this.GetValue("BoxSet"))[index]["ProfileID"];
        }
    }
}
