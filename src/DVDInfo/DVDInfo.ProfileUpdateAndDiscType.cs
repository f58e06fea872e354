/*
 * Copies a disc record from the AlreTro side into a DVD Profiler profile and saves it, and works
 * out the type and layer count of a disc in a drive. The profile update pushes many fields, and
 * cast and crew only when asked, from an AlreTro.DVD into an IDVDInfo. It saves through the shared
 * DVDProAPI handle, then reloads the entry by profile ID and refreshes its row in the list. Small
 * helpers copy ratings between the two record types, copy a cover image under a profile-ID file
 * name, and find a string's index in a list. Disc detection reads marker files and the total size
 * from a drive, and records its findings in the form's text box and in the disctype, layers and
 * discinfo fields.
 */
namespace DVDInfo
{
    using DirectShowLib;
    using System;
    using System.IO;
    using System.Windows.Forms;

    public partial class DVDInfo : Form
    {
        /// <summary>
        /// Fills dvdid from dvdid2 and saves it. On return dvdid refers to the entry reloaded from
        /// the database by profile ID, whether the update succeeded or failed. maxmanid goes up by
        /// one on entry and once more only if every step succeeds, so a successful call adds 2 and
        /// a failed one adds 1. Cast and crew are copied only when CastCrew is true, and fromxml is
        /// not read in this method.
        /// </summary>
        internal static void ProfileUpdate(ref Invelos.DVDProfilerPlugin.IDVDInfo dvdid, AlreTro.DVD dvdid2, bool CastCrew, bool fromxml, ref long maxmanid)
        {
            // Maps the unhyphenated form returned by GetFormattedRating to the hyphenated name
            // used for the locality rating lookup. Any other rating passes through unchanged.
            System.Collections.SortedList hyphenatedRatings = new System.Collections.SortedList();
            hyphenatedRatings.Add("PG13", "PG-13");
            hyphenatedRatings.Add("TV14", "TV-14");
            hyphenatedRatings.Add("NC17", "NC-17");

            // Stores the handle in the shared static field that the save, requery and reload calls
            // below, and the ones in the catch block, all go through.
            DVDProAPI = AlreTro.AlreTro.DVDProfilerAPI;
            string firstName = "";
            string middleName = "";
            string lastName = "";
            string creditedAs = "";
            string dividerCaption = "";
            int step = 0;
            // Read before anything is changed, so the catch block can reload the same entry.
            string profileID = dvdid.GetProfileID();

            bool mediaDVD = false;
            bool mediaHDDVD = false;
            bool mediaBluRay = false;
            bool mediaUltraHD = false;
            bool puppeteer = false;

            maxmanid++;
            try
            {
                int dividerType;
                int ratingSystem = dvdid2.RatingSystem;
                int ratingAge = 0;
                int ratingVariant = 0;
                string variant = "";
                string age = "";
                string ratingName = "";
                // int.Parse throws on a non-numeric Locality, which sends the whole update to the
                // catch block before any field on dvdid is set.
                string strRatingSystem = AlreTro.DVDProfilerData.LocalityData.GetRatingSystem(int.Parse(dvdid2.Locality), dvdid2.RatingSystem);
                ratingName = dvdid2.GetFormattedRating();
                if (hyphenatedRatings.ContainsKey(dvdid2.GetFormattedRating())) ratingName = (string)hyphenatedRatings[dvdid2.GetFormattedRating()];
                AlreTro.DVDProfilerData.LocalityData.GetRatingInfo(dvdid2.Locality, strRatingSystem, ratingName, out age, out variant);
                // Age and variant come back as strings, and anything that does not parse,
                // including an empty string, becomes 0. For example, an age of "13" and a variant
                // of "" give SetRating(system, 13, 0).
                if (!Int32.TryParse(age, out ratingAge)) ratingAge = 0;
                if (!Int32.TryParse(variant, out ratingVariant)) ratingVariant = 0;
                dvdid.SetRating(ratingSystem, ratingAge, ratingVariant);
                dvdid.SetRatingDescription(dvdid2.RatingDetails);
                dvdid.SetColorType(dvdid2.formatcolor);
                
                dvdid.SetDimensions(dvdid2.dimensions.Dim2D, dvdid2.dimensions.Dim3DAnaglyph, dvdid2.dimensions.Dim3DBluRay);
                bool regionA;
                bool regionB;
                bool regionC;
                dvdid2.GetBDRegions(out regionA, out regionB, out regionC);
                dvdid.SetBDRegions(regionA, regionB, regionC);
                dvdid.SetContributableChangesMade(true);
                dvdid.SetCollectionType(dvdid2.GetCollectionType());
                step++;
                dvdid.SetCountryOfOrigin(0, dvdid2.GetCountryOfOrigin());
                step++;
                dvdid.SetDVDReleaseDate(dvdid2.GetDVDReleaseDate());
                step++;
                dvdid.SetFormatAnamorphic(dvdid2.GetFormatAnamorphic());
                step++;
                dvdid.SetFormatFullFrame(dvdid2.GetFormatFullFrame());
                step++;
                dvdid.SetFormatPanScan(dvdid2.GetFormatPanScan());
                step++;
                dvdid.SetFormatWidescreen(dvdid2.GetFormatWidescreen());
                step++;
                dvdid.SetLastEdited(dvdid2.GetLastEdited());
                step++;
                dvdid2.GetMediaTypes(out mediaDVD, out mediaHDDVD, out mediaBluRay, out mediaUltraHD);
                step++;
                dvdid.SetMediaTypes(mediaDVD, mediaHDDVD, mediaBluRay, mediaUltraHD);
                step++;
                string strMediaType = "";
                dvdid2.GetCustomMediaType(out strMediaType);
                step++;
                // An empty or null custom type leaves whatever custom media type the target
                // already has.
                if (((strMediaType != "") && (strMediaType != null)))
                {
                    dvdid.SetCustomMediaType(strMediaType);
                }
                step++;
                dvdid.SetProductionYear(dvdid2.GetProductionYear());
                step++;
                dvdid.SetRuntime(dvdid2.GetRuntime());
                step++;
                dvdid.SetVideoStandard(dvdid2.GetVideoStandard());
                step++;
                // A null aspect ratio is written as an empty string.
                dvdid.SetAspectRatio(((dvdid2.GetAspectRatio() == null) ? "" : dvdid2.GetAspectRatio()));
                step++;
                for (int j = 0; j < dvdid2.GetSubtitleCount(); j++)
                {
                    dvdid.AddSubtitle(dvdid2.GetSubtitleByIndex(j));
                }
                step++;
                // Audio tracks are numbered from 1, so h runs from 1 through AudioChannels.Length.
                // Features below use 0-based IDs, while genres and media companies are 1-based
                // like the audio tracks.
                for (int h = 1; h <= dvdid2.AudioChannels.Length; h++)
                {
                    int audioContent = 0;
                    int audioFormat = 0;
                    int audioChannels = 0;
                    dvdid2.GetAudioTrack(h, out audioContent, out audioFormat, out audioChannels);
                    dvdid.SetAudioTrack(h, audioContent, audioFormat, audioChannels);
                }
                step++;                
                for (int i = 0; i < dvdid2.Features.Length; i++)
                {
                    dvdid.SetFeatureByID(i, dvdid2.GetFeatureByID(i));
                }
                dvdid.SetOtherFeatures(dvdid2.OtherFeatures);
                step++;
                for (int k = 1; k <= dvdid2.Genres.Length; k++)
                {
                    dvdid.SetGenre(k, dvdid2.GetGenre(k));
                }
                step++;
                // Regions 1 to 6 and studios 1 to 3 are fixed counts and are copied whatever
                // dvdid2 holds.
                for (int m = 1; m <= 6; m++)
                {
                    dvdid.SetRegionByID(m, dvdid2.GetRegionByID(m));
                }
                step++;
                for (int n = 1; n <= 3; n++)
                {
                    dvdid.SetStudio(n, dvdid2.GetStudio(n));
                }
                step++;
                for (int companyIndex = 1; companyIndex <= dvdid2.MediaCompanies.Length; companyIndex++)
                {
                    dvdid.SetMediaCompany(companyIndex, dvdid2.GetMediaCompany(companyIndex));
                }
                step++;
                if (CastCrew)
                {
                    // An empty actor array skips ClearCast, so the target keeps its existing cast
                    // rather than ending up empty. The loop itself is bounded by GetCastCount, not
                    // by the array length.
                    if (dvdid2.actors.Length != 0)
                    {
                        dvdid.ClearCast();
                        for (int castIndex = 0; castIndex < dvdid2.GetCastCount(); castIndex++)
                        {
                            bool voice = false;
                            bool uncredited = false;
                            int birthYear = 0;
                            string role = "";
                            dvdid2.GetCastByIndex(castIndex, out firstName, out middleName, out lastName, out birthYear, out role, out creditedAs, out voice, out uncredited);
                            // A row with no first and no last name counts as a divider only
                            // when both are null or both are empty. One null and one empty is
                            // added as a cast member.
                            if (((firstName == null) & (lastName == null)) | ((firstName == "") & (lastName == "")))
                            {
                                dvdid2.GetCastDivderByIndex(castIndex, out dividerCaption, out dividerType);
                                // A divider row whose type is 0 or less is dropped and adds
                                // nothing.
                                if (dividerType > 0)
                                {
                                    dvdid.AddCastDivider(dividerCaption, dividerType);
                                }
                            }
                            else
                            {
                                // puppeteer is never set in this method, so every cast member is
                                // added with it false.
                                dvdid.AddCast(firstName, middleName, lastName, birthYear, role, creditedAs, voice, uncredited, puppeteer);
                            }

                        }
                    }
                    step++;
                    // Same rule as for the cast: when dvdid2 has no crew entries, the target's
                    // existing crew is kept.
                    if (dvdid2.crew.Length != 0)
                    {
                        dvdid.ClearCrew();
                        for (int crewIndex = 0; crewIndex < dvdid2.GetCrewCount(); crewIndex++)
                        {
                            int crewYear = 0;
                            int creditType = 0;
                            int creditSubtype = 0;
                            dvdid2.GetCrewByIndex(crewIndex, out firstName, out middleName, out lastName, out crewYear, out creditType, out creditSubtype, out creditedAs);
                            if (((firstName == null) & (lastName == null)) | ((firstName == "") & (lastName == "")))
                            {
                                // Crew dividers also return a credit type, which is passed on with
                                // the divider.
                                dvdid2.GetCrewDivderByIndex(crewIndex, out dividerCaption, out dividerType, out creditType);
                                if (dividerType > 0)
                                {
                                    dvdid.AddCrewDivider(dividerCaption, dividerType, creditType);
                                }
                            }
                            else
                            {
                                dvdid.AddCrew(firstName, middleName, lastName, crewYear, creditType, creditSubtype, creditedAs);
                            }

                            
                        }
                    }
                }
                // Re-read after all the setters, so the reload below uses the ID the entry holds
                // at save time.
                profileID = dvdid.GetProfileID();
                step++;
                // The save comes before the requery and reload; in the other order the reloaded
                // entry would not hold the copied fields.
                DVDProAPI.SaveDVDToCollection(dvdid);
                step++;
                dvdid.SetChangesMadeIndicator(true);
                DVDProAPI.RequeryDatabase();
                step++;
                // Replaces the caller's dvdid, through the ref parameter, with the freshly loaded
                // entry. The loan due date below is set on that reloaded object.
                DVDProAPI.DVDByProfileID(out dvdid, profileID, -1, -1);
                step++;
                dvdid.SetLoanDue(dvdid2.GetLoanDue());
                step++;
                DVDProAPI.UpdateProfileInListDisplay(profileID);
                step++;
                maxmanid++;
                step++;
                // Lets the form process pending window messages before the call returns.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                // Any failure ends up here and is logged. The entry is reloaded by profileID,
                // read on entry, so the caller keeps the profile it passed.
                putLog("Error - Profile update: " + ex.Message);
                // The reload is bracketed by requeries, the same requery-then-load order the
                // success path uses.
                DVDProAPI.RequeryDatabase();
                DVDProAPI.DVDByProfileID(out dvdid, profileID, -1, -1);
                DVDProAPI.RequeryDatabase();
                step++;
            }
        }

        /// <summary>
        /// Copies the rating system, age, variant and description onto todvd. fromIsinternal picks
        /// the type Fromdvd is cast to: IDVDInfo when true, AlreTro.DVD when false. A flag that
        /// does not match the object's real type makes the cast throw InvalidCastException.
        /// </summary>
        private static void CopyRatings(object Fromdvd, ref Invelos.DVDProfilerPlugin.IDVDInfo todvd, bool fromIsinternal)
        {
            int ratingSystem = 0;
            int ratingAge = 0;
            int ratingVariant = 0;

            if (fromIsinternal)
            {
                Invelos.DVDProfilerPlugin.IDVDInfo dvdid = (Invelos.DVDProfilerPlugin.IDVDInfo)Fromdvd;
                dvdid.GetRating(out ratingSystem, out ratingAge, out ratingVariant);
                todvd.SetRating(ratingSystem, ratingAge, ratingVariant);
                todvd.SetRatingDescription(dvdid.GetRatingDescription());
            }
            else
            {
                AlreTro.DVD dvdid = (AlreTro.DVD)Fromdvd;

                dvdid.GetRating(out ratingSystem, out ratingAge, out ratingVariant);
                todvd.SetRating(ratingSystem, ratingAge, ratingVariant);
                todvd.SetRatingDescription(dvdid.GetRatingDescription());
            }
            
        }

        /// <summary>
        /// Copies an image file into its own folder under a name built from the target profile's
        /// ID, overwriting any file already there. Trace: for C:\img\cover_f.jpg the last backslash
        /// is at index 6 and the character just before the last dot is "f", so the copy is C:\img\
        /// plus the profile ID plus "f.jpg". The new name always ends in .jpg, whatever the source
        /// extension.
        /// </summary>
        private static void CopyImage(string path1, ref Invelos.DVDProfilerPlugin.IDVDInfo dvdid)
        {
            string destFileName = "";
            string str2 = "";
            int res = 0;
            // Nothing is copied for an empty path, a path with no backslash, or a path whose only
            // backslash is at index 0.
            if (path1 != "")
            {
                res = path1.LastIndexOf("\\");
                if (res > 0)
                {
                    // With no dot in the path, LastIndexOf returns -1 and Substring gets a start
                    // of -2, which throws ArgumentOutOfRangeException. This line is outside the
                    // try, so that exception reaches the caller.
                    str2 = path1.Substring(path1.LastIndexOf(".") - 1, 1);
                    destFileName = path1.Substring(0, res + 1) + dvdid.GetProfileID() + str2.ToLower() + ".jpg";

                    // Any failure of the copy itself, such as a missing source file, is swallowed
                    // and nothing is logged.
                    try 
                    {
                
                        FileInfo file = new FileInfo(path1);                       
                        file.CopyTo(destFileName, true);

                    }

                    catch 
                    {}
                    
                }
            }
        }

        /// <summary>
        /// Finds value in list by exact, case-sensitive comparison and returns true with output set
        /// to its index. output is written on every pass, so on a miss it ends at the last index.
        /// For {"A","B","C"}, "B" gives output 1 and true, while "D" gives output 2 and false. An
        /// empty value or an empty list leaves output unchanged and returns false.
        /// </summary>
        internal static bool StrToInt(string[] list, string value, ref int output)
        {
            bool flag = false;
            
            if (value != "")
            {

                for (int i = 0; i < list.Length; i++)
                {
                    output = i;
                    if (value == list[i])
                    {
                        flag = true;
                        break;
                    }
                }
            }

            return flag;
        }

        /// <summary>
        /// Classifies the disc in the drive first by marker files, then by total size in bytes, and
        /// records the result in richTextBox1, disctype, layers and discinfo. If the drive is not
        /// ready, the box only says so and the fields keep their previous values.
        /// </summary>
        private void DeterminDisc(DriveInfo drive)
        {
            this.richTextBox1.Clear();
            if (drive.IsReady)
            {
                // The files are checked in this order, so a disc that carries both a bdmv and a
                // video_ts folder counts as Blu-ray.
                if (File.Exists(drive.Name + @"\bdmv\index.bdmv"))
                {
                    this.disctype = VideoDiscType.Bluray;
                }
                else if (File.Exists(drive.Name + @"\video_ts\video_ts.ifo"))
                {
                    this.disctype = VideoDiscType.DVD;
                }
                else if (File.Exists(drive.Name + @"\adv_obj\discid.dat"))
                {
                    this.disctype = VideoDiscType.HDDVD;
                }
                else
                {
                    this.disctype = VideoDiscType.UnknownFormat;
                }

                if (this.disctype == VideoDiscType.Bluray)
                {
                    this.discinfo.MediaType = "BD";
                    // A size of 0 gives no layer count. The volume label is shown instead, or
                    // "Unknown Disc " when the label is null. The DVD and HD DVD branches follow
                    // the same rule.
                    if (drive.TotalSize == 0L)
                    {
                        this.richTextBox1.Text = this.richTextBox1.Text + ((drive.VolumeLabel != null) ? drive.VolumeLabel : "Unknown Disc ");
                        this.layers = Layers.UnknownLayers;
                        this.discinfo.Layers = "Unknown";
                    }
                    else if (drive.TotalSize <= 53687091200L && drive.TotalSize > 26843545600L)
                    {
                        this.richTextBox1.Text = this.richTextBox1.Text + "Disc is DL ";
                        this.layers = Layers.DualLayer;
                        this.discinfo.Layers = "DL";
                    }

                    else if (drive.TotalSize <= 26843545600L)
                    {
						this.richTextBox1.Text = this.richTextBox1.Text + "Disc is SL ";
                        this.layers = Layers.SingleLayer;
                        this.discinfo.Layers = "SL";
                    }
                    else if (drive.TotalSize > 53687091200L)
                    {
                        this.richTextBox1.Text = this.richTextBox1.Text + "Disc is Triple layer ";
                        this.layers = Layers.TripleLayer;
                        this.discinfo.Layers = "XL";
                    }
                }
                else if (this.disctype == VideoDiscType.DVD)
                {
                    this.discinfo.MediaType = "DVD";
                    if (drive.TotalSize == 0L)
                    {
                        this.richTextBox1.Text = this.richTextBox1.Text + ((drive.VolumeLabel != null) ? drive.VolumeLabel : "Unknown Disc ");
                        this.layers = Layers.UnknownLayers;
                        this.discinfo.Layers = "Unknown";
                    }
                    else if (drive.TotalSize > 4707319808L)
                    {
                        this.richTextBox1.Text = this.richTextBox1.Text + "Disc is DL ";
                        this.layers = Layers.DualLayer;
                        this.discinfo.Layers = "DL";
                    }
                    else if (drive.TotalSize <= 4700372992L)
                    {
                        this.richTextBox1.Text = this.richTextBox1.Text + "Disc is SL ";
                        this.layers = Layers.SingleLayer;
                        this.discinfo.Layers = "SL";
                    }
                    else if ((drive.TotalSize > 4700372992L) & (drive.TotalSize <= 4707319808L))
                    {
                        this.richTextBox1.Text = this.richTextBox1.Text + "Disc is DL if +R, otherwise SL ";
                        this.layers = Layers.UnknownLayers;
                        this.discinfo.Layers = "Unknown";
                    }

                }
                else if (this.disctype == VideoDiscType.HDDVD)
                {
                    this.discinfo.MediaType = "HDDVD";
                    if (drive.TotalSize == 0L)
                    {
                        this.richTextBox1.Text = this.richTextBox1.Text + ((drive.VolumeLabel != null) ? drive.VolumeLabel : "Unknown Disc ");
                        this.layers = Layers.UnknownLayers;
                        this.discinfo.Layers = "Unknown";
                    }
                    else if (drive.TotalSize <= 32212254720L && drive.TotalSize > 16106127360L)
                    {
                        this.richTextBox1.Text = this.richTextBox1.Text + "Disc is DL ";
                        this.layers = Layers.DualLayer;
                        this.discinfo.Layers = "DL";
                    }
                    else if (drive.TotalSize <= 16106127360L)
                    {
                        this.richTextBox1.Text = this.richTextBox1.Text + "Disc is SL ";
                        this.layers = Layers.SingleLayer;
                        this.discinfo.Layers = "SL";
                    }
                }
                else
                {
                    // Unknown formats set neither MediaType nor discinfo.Layers, so earlier values
                    // stay in place.
                    this.richTextBox1.Text = this.richTextBox1.Text + ((drive.VolumeLabel != null) ? drive.VolumeLabel : "Unknown Disc ");
                    this.layers = Layers.UnknownLayers;
                }
                // Example: a dual-layer Blu-ray ends with "Disc is DL Bluray: " in the text box.
                this.richTextBox1.Text = this.richTextBox1.Text + this.disctype.ToString() + ": ";
                this.discinfo.Label = drive.VolumeLabel;
                // Formats discID as uppercase hex, right-aligned in 10 characters. An integer
                // value of 255 becomes eight spaces followed by FF.
                this.discinfo.discID = string.Format("{0,10:X}", this.discID);
                return;
            }
            this.richTextBox1.Text = "Drive not ready.";
        }
    }
}
