/*
 * Gathers disc details for the form: the Blu-ray title from its META XML, bonus-feature flags
 * guessed from file and folder names, a default country and DVD region from the current culture,
 * and the running time of the titles the user has ticked. computeRunTime_Click drives the runtime
 * pass. It clears accumulated flags with ClearFeatures, then walks the DVD tree nodes or the
 * Blu-ray playlist items. Ticked titles are summed by CalcRuntime and passed to SetupFeatures,
 * which merges their video attributes and stream hints into discinfo. Unticked titles are classed
 * by length as trailers, bonus trailers or documentaries. The form's disctype chooses every
 * branch, and most flags are only ever OR-ed in, so ClearFeatures must run before each pass.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Xml;
using DirectShowLib.Dvd;


using BDInfo;

namespace DVDInfo
{
	public partial class DVDInfo : System.Windows.Forms.Form
	{
        private void goScan_Click(object sender, System.EventArgs e)
        {
            // Both scan buttons share goscan_core; this handler passes true and go_scan2_Click
            // passes false, so any difference between the two scans lives entirely in that flag.
            goscan_core(true, sender, e);
        }

        private void go_scan2_Click(object sender, EventArgs e)
        {
            goscan_core(false, sender, e);
        }

        private void FindDiscID(ref long discID, string root)
        {
        }
        #region FindTitle
        /// <summary>
        /// Reads the disc title from the XML files in BDMV\META\DL. Each file that holds a
        /// title/name node overwrites title, so without an English file the last readable file
        /// wins. If the folder is missing, title becomes empty; if the folder exists but no file
        /// has the node, title keeps the value the caller passed in.
        /// </summary>
        private void FindTitle(ref string title, string root)
        {
                        
            if (Directory.Exists(root + "\\BDMV\\META\\DL\\"))
            {
                // Only the top level of the folder is searched, and the order of the returned
                // names decides which title survives when no English file is present.
                string[] files = Directory.GetFiles(root + "\\BDMV\\META\\DL\\", "*.xml");
                foreach (string f in files)
                {
                    // Load the xml file into XmlDocument
                    XmlDocument f_xml = new XmlDocument();
                    // XPath cannot match elements in a default namespace without a prefix, so both
                    // disc-library namespaces get prefixes that the query below uses.
                    XmlNamespaceManager myNamespaceManager = new XmlNamespaceManager(f_xml.NameTable);
                    myNamespaceManager.AddNamespace("xmls", "urn:BDA:bdmv;disclib");
                    myNamespaceManager.AddNamespace("di", "urn:BDA:bdmv;discinfo");
                    try
                    {
                        f_xml.Load(f);
                    }
                    catch
                    {
                        // A file that fails to load stops the whole search rather than skipping to
                        // the next file; title keeps whatever an earlier file set.
                        myMSG(f, "Error reading Title XML", true);
                        return;
                    }
                    XmlNode nodeTitle = f_xml.SelectSingleNode("/xmls:disclib/di:discinfo/di:title/di:name", myNamespaceManager);
                    if (nodeTitle != null)
                        title = nodeTitle.InnerText;

                    // The test runs on the full lower-cased path after the title is taken, so a
                    // file such as "bdmt_eng.xml" supplies the final title and ends the loop.
                    if (f.ToLower().Contains("eng."))
                        break;
                }
            }
            else
            {
                title = "";
            }
        }
        #endregion

        #region LookForFeaturesOnDisc
        /// <summary>
        /// Sets feature flags from names alone, with no file contents read for DVDs. On a DVD,
        /// FEATURE_Other is reset and appended through the form's own discinfo field, while the
        /// boolean flags go through the ref parameter. On a Blu-ray, only .bdmv and .properties
        /// files are looked at. Flags are only set to true here, never back to false.
        /// </summary>
        private void LookForFeaturesOnDisc(ref DiscInfo discinfo, ArrayList files, ArrayList folders)
        {
            switch (disctype)
            {
                case VideoDiscType.DVD:
                    this.discinfo.features.FEATURE_Other = "";

                    foreach (string fileName in files)
                    {
                        // Every test is a lower-cased substring match, so "Trailer_01.vob" and
                        // "BonusTrailer.m2ts" both count, and one name can raise several flags.
                        if (fileName.ToLower().Contains("gallery"))
                            discinfo.features.FEATURE_Gallery = true;
                        if (fileName.ToLower().Contains("trailer"))
                            discinfo.features.FEATURE_Trailer = true;
                        if (fileName.ToLower().Contains("bonus"))
                            discinfo.features.FEATURE_BonusTrailers = true;
                        if (fileName.ToLower().Contains("digital"))
                            discinfo.features.FEATURE_DigitalCopy = true;
                        if (fileName.ToLower().Contains("ultraviolet"))
                            discinfo.features.FEATURE_DigitalCopy = true;
                        if (fileName.ToLower().Contains("anaglyph"))
                            discinfo.video.Dim3DAnaglyph = true;
                        if (fileName.ToLower().Contains("movieiq"))
                        {
                            discinfo.features.FEATURE_Other += "movieIQ\r\n";
                        }

                        // DVD contains PC Content
                        if (Path.GetExtension(fileName) != "" && ".mp4.avi.mov.wmv.mpg".Contains(Path.GetExtension(fileName).ToLower()))
                            discinfo.features.FEATURE_DVDROMContent = true;
                        // Each test searches for the extension inside one joined string, so ".exe"
                        // or ".ini" is found, and so is any extension that is only a fragment of
                        // the string. A file with no extension is skipped by the empty-string
                        // check.
                        if (Path.GetExtension(fileName) != "" && ".bat.exe.ini.inf".Contains(Path.GetExtension(fileName).ToLower()))
                            discinfo.features.FEATURE_DVDROMContent = true;

                    }
                    // Unlike the loops, this is an exact, case-sensitive match against the folder
                    // list. Because of the else-if, it adds at most one line, on top of any
                    // "movieIQ" lines the file loop already appended.
                    if (folders.Contains("movieIQ"))
                    {
                        this.discinfo.features.FEATURE_Other += "movieIQ\r\n";
                    }
                    else if (folders.Contains("MovieIQ"))
                    {
                        this.discinfo.features.FEATURE_Other += "movieIQ\r\n";
                    }

                    foreach (string folderName in folders)
                    {
                        if (folderName.ToLower().Contains("html"))
                            discinfo.features.FEATURE_DVDROMContent = true;

                        if (folderName.ToLower().Contains("ultraviolet"))
                            discinfo.features.FEATURE_DigitalCopy = true;
                        if (folderName.ToLower().Contains("game"))
                            discinfo.features.FEATURE_InteractiveGame = true;
                        if (folderName.ToLower().Contains("anaglyph"))
                            discinfo.video.Dim3DAnaglyph = true;
                    }
                    // The region 7 and 8 flags are read from discinfo.regions, which must already
                    // be filled in before this runs.
                    if (this.discinfo.regions.region7)
                    {
                        this.discinfo.features.FEATURE_Other += "Region 7 supported.\r\n";
                    }
                    if (this.discinfo.regions.region8)
                    {
                        this.discinfo.features.FEATURE_Other += "Region 8 supported.\r\n";
                    }
                    break;
                case VideoDiscType.Bluray:
                    foreach (string fileName in files)
                    {
                        string strAll = "";
                        string temp = "";
                        int i = 0;
                        int result = -1;
                        // The extension is compared exactly as returned, without lowering its
                        // case. .properties files fall through to the parsing below, .bdmv files
                        // are handled in their own case, and every other file is skipped.
                        switch (Path.GetExtension(fileName))
                        {
                            //  BDMV/PRIVATE - bluray+ properties files
                            case ".properties":
                                break;
                            case ".bdmv":
                                try
                                {
                                    // Read errors on .bdmv files are swallowed. The text is loaded
                                    // only for the try block, and the sole effect is the
                                    // sound.bdmv check.
                                    strAll = File.ReadAllText(fileName).ToLower().Replace(" ", "");
                                    if (Path.GetFileNameWithoutExtension(fileName).ToLower() == "sound")     // Python sound.bdmv file signifies Interactive Menus
                                        discinfo.features.FEATURE_InteractiveGame = true;
                                }
                                catch
                                {
                                }
                                continue;
                            default:
                                continue;
                        }

                        // Open and read the file
                        strAll = File.ReadAllText(fileName).ToLower().Replace(" ", "");

                        // Only property files whose names contain "bdlive" are parsed for BD-Live
                        // and chat keys; other .properties files are read and then ignored.
                        if (Path.GetFileNameWithoutExtension(fileName).ToLower().Contains("bdlive"))
                        {
                            //bdlive.isAvailable = 1
                            //title.directorsChatFeature = ++2
                            //title.directorsChatTrailers = 00
                            if (strAll.Contains("bdlive.isavailable=1"))
                                discinfo.features.FEATURE_BDLive = true;
                            i = strAll.IndexOf("title.directorschatfeature=");
                            if (i >= 0)
                            {
                                // The value follows the key, up to the end of its line.
                                temp = strAll.Substring(i + "title.directorschatfeature=".Length).Split('\n')[0];
                                // Example: "title.directorsChatFeature = 3" followed by CRLF
                                // becomes "title.directorschatfeature=3\r". Splitting on '\n'
                                // leaves "3\r", and TryParse allows trailing white space, so the
                                // result is 3. Any parsed value except -1 sets the flag; text that
                                // fails to parse leaves it unchanged.
                                if (Int32.TryParse(temp, out result))
                                {
                                    if (result != -1)
                                        discinfo.features.FEATURE_Commentary = true;
                                }
                            }
                            i = strAll.IndexOf("title.directorschattrailers=");
                            if (i >= 0)
                            {
                                // The trailers key is handled the same way as the feature key
                                // above, but it raises FEATURE_Trailer instead of commentary.
                                temp = strAll.Substring(i + "title.directorschattrailers=".Length).Split('\n')[0];
                                if (Int32.TryParse(temp, out result))
                                {
                                    if (result != -1)
                                        discinfo.features.FEATURE_Trailer = true;
                                }
                            }
                        }

                        if (Path.GetFileNameWithoutExtension(fileName).ToLower().Contains("socialblu"))
                        {
                            // Each match shows a modal box, which halts the loop until the user
                            // closes it; both checks run on every .properties file.
                            MessageBox.Show("Please report to author - \"socialblu\" found");
                        }

                        if (Path.GetFileNameWithoutExtension(fileName).ToLower().Contains("directorschat"))
                        {
                            MessageBox.Show("Please report to author - \"directorschat\" found");
                        }
                    }
                    break;

                default:
                    break;
            }
        }
        #endregion

        #region GetCountryFromCultureInfo
        /// <summary>
        /// Derives a country name from the current culture's English name. Example: "English
        /// (United Kingdom)" gives the language "English", the text becomes "English [United
        /// Kingdom]", the pattern "English \[.*\]" matches, and "United Kingdom" is returned if
        /// countrylist holds it. A neutral culture such as "English", or a name missing from the
        /// list, yields "United States".
        /// </summary>
        private void GetCountryFromCultureInfo(ref string Country)
        {
            CultureInfo info = Application.CurrentCulture;
            if (info.EnglishName.Split(' ').Length > 0)
            {
                string language = info.EnglishName.Split(' ')[0].Trim();
                // Swapping the parentheses for brackets lets the pattern below match them as
                // literal brackets. The language word itself goes into the pattern unescaped.
                string tmpRegionCode = info.EnglishName.Replace("(", "[").Replace(")", "]");
                Regex r = new Regex(language + " \\[.*\\]");
                if (r.IsMatch(tmpRegionCode))
                {
                    Regex rReg = new Regex("\\[.*\\]");
                    // The match starts at '[', so Index + 1 skips it and Length - 2 drops both
                    // brackets, leaving only the text inside.
                    string RegionCode = tmpRegionCode.Substring(rReg.Match(tmpRegionCode).Index + 1, rReg.Match(tmpRegionCode).Length - 2);
                    if (countrylist.IndexOf(RegionCode) >= 0)
                    {
                        Country = RegionCode;
                    }
                    else
                    {
                        Country = "United States";
                    }
                }
                else
                {
                    Country = "United States";
                }
            }
        }
        #endregion

        #region GetRegionFromCountry
        /// <summary>
        /// Finds the first of regions 1 to 6 whose comma-separated country list holds Country
        /// exactly; matching is case-sensitive and does not trim spaces. Passes 7 and 8 reach the
        /// default case and test nothing. If no list matches, Region keeps the caller's value.
        /// </summary>
        private void GetRegionFromCountry(string Country, ref int Region)
        {
            for (int i = 1; i < 9; i++)
            {
                ArrayList countries = new ArrayList();
                DVDRegions regions = new DVDRegions();
                switch (i)
                {
                    case 1:
                        // Element 1 of each region entry is cast to a string and split on commas,
                        // so a list written as "A, B" would yield " B" with its leading space,
                        // which would not match "B".
                        countries.AddRange(((string)regions.Region1[1]).Split(','));
                        if (countries.IndexOf(Country) >= 0)
                        {
                            Region = 1;
                            return;
                        }
                        break;
                    case 2:
                        countries.AddRange(((string)regions.Region2[1]).Split(','));
                        if (countries.IndexOf(Country) >= 0)
                        {
                            Region = 2;
                            return;
                        }
                        break;
                    case 3:
                        countries.AddRange(((string)regions.Region3[1]).Split(','));
                        if (countries.IndexOf(Country) >= 0)
                        {
                            Region = 3;
                            return;
                        }
                        break;
                    case 4:
                        countries.AddRange(((string)regions.Region4[1]).Split(','));
                        if (countries.IndexOf(Country) >= 0)
                        {
                            Region = 4;
                            return;
                        }
                        break;
                    case 5:
                        countries.AddRange(((string)regions.Region5[1]).Split(','));
                        if (countries.IndexOf(Country) >= 0)
                        {
                            Region = 5;
                            return;
                        }
                        break;
                    case 6:
                        countries.AddRange(((string)regions.Region6[1]).Split(','));
                        if (countries.IndexOf(Country) >= 0)
                        {
                            Region = 6;
                            return;
                        }
                        break;

                    default:
                        break;
                }
            }
        }
        #endregion

        #region PickMaxRuntime
        /// <summary>
        /// Keeps the longer of the two times by comparing hours, then minutes, then seconds.
        /// Example: 2:00:00 beats 1:59:59 on hours alone. Only a strictly longer time replaces
        /// runtime, so on a tie the earlier title stays in the form's featureTitle.
        /// </summary>
        private void PickMaxRuntime(ParseIFO.DVD_Time_Type titletime, int tix, ref ParseIFO.DVD_Time_Type runtime)
        {
            // Pick Max Runtime
            if (titletime.hours > runtime.hours)
            {
                runtime = titletime;
                featureTitle = tix;
            }
            else if (titletime.hours == runtime.hours)
            {
                if (titletime.minutes > runtime.minutes)
                {
                    runtime = titletime;
                    featureTitle = tix;
                }
                else if (titletime.minutes == runtime.minutes)
                {
                    if (titletime.seconds > runtime.seconds)
                    {
                        runtime = titletime;
                        featureTitle = tix;
                    }
                }
            }

        }
        #endregion

        #region ClearFeatures
        /// <summary>
        /// Resets the video and feature flags that the runtime pass accumulates into, and empties
        /// the free-text feature list. BD-Live and commentary are kept: on a Blu-ray they come from
        /// the disc's files, read before the runtime pass.
        /// </summary>
        private void ClearFeatures(ref DiscInfo discinfo)
        {
            discinfo.video.enhanced16x9 = false;
            discinfo.video.widescreen = false;
            discinfo.video.panscan = false;
            discinfo.video.ntsc = false;
            // FormatColor is numeric, and 0 is the value used here for the reset.
            discinfo.video.FormatColor = 0;
            discinfo.video.Dim3DAnaglyph = false;
            discinfo.video.Dim3DBluRay = false;
            discinfo.video.Dim2D = false;
            discinfo.features.FEATURE_Bloopers = false;
            discinfo.features.FEATURE_Bloopers = false;
            discinfo.features.FEATURE_Bloopers = false;
            discinfo.features.FEATURE_Bloopers = false;
            discinfo.features.FEATURE_BonusTrailers = false;
            discinfo.features.FEATURE_BonusTrailers = false;
            discinfo.features.FEATURE_ClosedCaptioned = false;
            discinfo.features.FEATURE_ClosedCaptioned = false;
            discinfo.features.FEATURE_DeletedScenes = false;
            discinfo.features.FEATURE_Documentary = false;
            discinfo.features.FEATURE_Interviews = false;
            discinfo.features.FEATURE_ProductionNotes = false;
            discinfo.features.FEATURE_ProductionNotes = false;
            discinfo.features.FEATURE_ProductionNotes = false;
            // Whatever LookForFeaturesOnDisc put in FEATURE_Other, such as the region 7 and 8
            // lines, is dropped here. FEATURE_Trailer, FEATURE_DigitalCopy, FEATURE_BDLive and
            // FEATURE_Commentary are not reset, so values from earlier passes carry into the next
            // one.
            discinfo.features.FEATURE_Other = "";
        }
        #endregion
        #region calcruntime
        /// <summary>
        /// Adds thisTime into runTime, carrying seconds into minutes and minutes into hours. Each
        /// field starts below 60, so one carry is always enough: at most 59 + 59 + 1 = 119.
        /// Example: 1:50:40 plus 0:20:30 gives 70 seconds, which becomes 10 with the minutes at 51;
        /// then 51 + 20 = 71 minutes, which becomes 11 with the hours at 2, for a total of 2:11:10.
        /// </summary>
        private void CalcRuntime(ref ParseIFO.DVD_Time_Type thisTime, ref ParseIFO.DVD_Time_Type runTime)
        {
            runTime.hours += thisTime.hours;
            runTime.seconds += thisTime.seconds;
            if (runTime.seconds >= 60)
            {
                // The carried minute is added before thisTime.minutes, so the minute check below
                // sees both at once.
                runTime.minutes++;
                runTime.seconds -= 60;
            }
            runTime.minutes += thisTime.minutes;
            if (runTime.minutes >= 60)
            {
                runTime.hours++;
                runTime.minutes -= 60;
            }
        }
        #endregion
        #region computruntime_Click
        private void computeRunTime_Click(object sender, System.EventArgs e)
        {

            // The sum starts at zero and is built only from ticked titles. Unticked titles affect
            // feature flags and nothing else.
            ParseIFO.DVD_Time_Type runningtime = new ParseIFO.DVD_Time_Type();
            ParseIFO p = new ParseIFO();
            runningtime.hours = 0;
            runningtime.minutes = 0;
            runningtime.seconds = 0;
            // The reset must come before the loop, because SetupFeatures and the length rules
            // below only OR flags into discinfo.
            ClearFeatures(ref discinfo);
            switch (disctype)
            {
                case VideoDiscType.DVD:
                    // The bar starts at two thirds of its range and advances one step per node, so
                    // it reaches the end after the last node.
                    progressBar1.Maximum = 3 * treeView1.Nodes.Count;
                    progressBar1.Value = 2 * treeView1.Nodes.Count;
                    for (int tix = 0; tix < treeView1.Nodes.Count; tix++)
                    {
                        progressBar1.Value++;
                        // Only nodes whose Tag is an object array starting with a DVD_Time_Type
                        // are treated as titles; other nodes just move the progress bar.
                        if (this.treeView1.Nodes[tix].Tag != null && ((object[])this.treeView1.Nodes[tix].Tag)[0].GetType() == typeof(ParseIFO.DVD_Time_Type))
                        {
                            ParseIFO.DVD_Time_Type thisTime = (ParseIFO.DVD_Time_Type)((object[])this.treeView1.Nodes[tix].Tag)[0];
                            if (this.treeView1.Nodes[tix].Checked)
                            {

                                CalcRuntime(ref thisTime, ref runningtime);
                                // DVD title numbers start at 1, while tree indexes start at 0,
                                // hence tix + 1.
                                SetupFeatures(ref dvdInfo, ref discinfo, tix+1);
                            }
                            else
                            {
                                // Rounds the length to whole minutes: hours × 60 + minutes, plus 1
                                // if the seconds exceed 29. Examples: 0:03:30 gives 4, a bonus
                                // trailer; 0:00:20 gives 0, which sets nothing; 0:14:30 gives 15,
                                // a documentary.
                                int total = 0;
                                int tmpInt;
                                int seconds = 0;
                                if (Int32.TryParse(thisTime.hours.ToString(), out tmpInt))
                                {
                                    total += 60 * tmpInt;
                                }
                                if (Int32.TryParse(thisTime.minutes.ToString(), out tmpInt))
                                {
                                    total += tmpInt;
                                }
                                if (Int32.TryParse(thisTime.seconds.ToString(), out seconds))
                                {
                                    if (seconds > 29)
                                        total += 1;
                                }
                                discinfo.features.FEATURE_Trailer |= total > 0 && total < 4;
                                discinfo.features.FEATURE_BonusTrailers |= total >= 4 && total < 15;
                                discinfo.features.FEATURE_Documentary |= total >= 15;
                            }
                        }

                        // Lets the form repaint and handle input between titles, since the whole
                        // pass runs on the UI thread.
                        Application.DoEvents();
                    }
                    break;
                case VideoDiscType.Bluray:
                    // Should only calc on the Used Titles
                    
                    progressBar1.Maximum = 3*listViewPlaylistFiles.Items.Count;
                    progressBar1.Value = 2*listViewPlaylistFiles.Items.Count;
                    foreach (ListViewItem li in listViewPlaylistFiles.Items)
                    {
                        // Setting Value above Maximum throws, so the step is skipped once the bar
                        // is full.
                        if(progressBar1.Value<progressBar1.Maximum)
                            progressBar1.Value++;
                        Application.DoEvents();

                        ParseIFO.DVD_Time_Type thisTime = new ParseIFO.DVD_Time_Type();
                        // Column 2 must hold the length as "hh:mm:ss". The fixed offsets 0, 3 and
                        // 6 read each two-digit field, and byte.Parse throws on any other layout.
                        thisTime.hours = byte.Parse(li.SubItems[2].Text.Substring(0,2));
                        thisTime.minutes = byte.Parse(li.SubItems[2].Text.Substring(3, 2));
                        thisTime.seconds = byte.Parse(li.SubItems[2].Text.Substring(6, 2));
                        if (li.Checked)
                        {
                            CalcRuntime(ref thisTime, ref runningtime);
                            // Blu-ray playlists are passed by their zero-based list index, unlike
                            // DVD titles, which are numbered from 1.
                            SetupFeatures(ref dvdInfo, ref discinfo, li.Index);
                        }
                        else
                        {
                            // Uses the same minute rounding and length classes as the DVD branch
                            // above.
                            int total = 0;
                            int tmpInt;
                            int seconds = 0;
                            if (Int32.TryParse(thisTime.hours.ToString(), out tmpInt))
                            {
                                total += 60 * tmpInt;
                            }
                            if (Int32.TryParse(thisTime.minutes.ToString(), out tmpInt))
                            {
                                total += tmpInt;
                            }
                            if (Int32.TryParse(thisTime.seconds.ToString(), out seconds))
                            {
                                if (seconds > 29)
                                    total += 1;
                            }
                            discinfo.features.FEATURE_Trailer |= total > 0 && total < 4;
                            discinfo.features.FEATURE_BonusTrailers |= total >= 4 && total < 15;
                            discinfo.features.FEATURE_Documentary |= total >= 15;
                        }
                        Application.DoEvents();
                    }
                    break;
                default:
                    break;
            }
            // The collected flags are pushed to the form fields first, then the summed time is
            // formatted into the runtime box.
            UpdateProfilerFields(discinfo);
            p = new ParseIFO();
            this.runningtime.Text = p.PlayBackTimeToString(ref runningtime);
        }
        #endregion

        #region setupFeatures
        /// <summary>
        /// Merges one ticked title's properties into discinfo. For a DVD, it reads the title
        /// attributes through the DirectShow DVD info interface. For a Blu-ray, it copies flags
        /// from the scanned BDROM and then scans the playlist's streams. On the DVD side, most
        /// flags are only OR-ed, so each ticked title can add features but never remove them.
        /// </summary>
        private void SetupFeatures(ref IDvdInfo2 dvdInfo, ref DiscInfo discinfo, int tix)
        {
            switch (disctype)
            {
                case VideoDiscType.DVD:
                    if (dvdInfo == null)
                    {
                        // The interface is fetched lazily on first use. If that fails, a warning
                        // is shown and the whole DVD branch is skipped for this title, with
                        // discinfo left unchanged.
                        if (!GetInterfaces())
                        {
                            myMSG("DVD Interfaces not Working.", "Warning", false);
                            break;
                        }
                    }
                    DvdTitleAttributes titleAttrib = new DvdTitleAttributes();
                    DvdMenuAttributes menuAttrib = new DvdMenuAttributes();

                    titleAttrib.AppMode = DvdTitleAppMode.NotSpecified;
                    titleAttrib.VideoAttributes = new DvdVideoAttributes();

                    // The attribute structure is set up with ten-entry stream arrays and zero
                    // counts before the call; GetTitleAttributes then fills in the real counts
                    // that the loops below use.
                    titleAttrib.MultichannelAudioAttributes = new DvdMultichannelAudioAttributes[10];
                    titleAttrib.SubpictureAttributes = new DvdSubpictureAttributes[10];
                    titleAttrib.ulNumberOfAudioStreams = 0;
                    titleAttrib.ulNumberOfSubpictureStreams = 0;

                    dvdInfo.GetTitleAttributes(tix, out menuAttrib, titleAttrib);
                    // A frame rate of 50 marks PAL and 60 marks NTSC; any other value leaves both
                    // flags as they were.
                    if (titleAttrib.VideoAttributes.frameRate == 50)
                        discinfo.video.pal = true;
                    else if (titleAttrib.VideoAttributes.frameRate == 60)
                        discinfo.video.ntsc = true;

                    double tmpAR = 0;
                    // The ratio is rounded to two decimals and parsed back. Example: 16/9 gives
                    // "1.78", which passes both thresholds, so widescreen and enhanced16x9 are
                    // set. 4/3 gives "1.33", which is below the NTSC limit of 1.5, so neither is
                    // set on an NTSC title.
                    discinfo.ApectRatio = (((double)titleAttrib.VideoAttributes.aspectX /
                                                 titleAttrib.VideoAttributes.aspectY)).ToString("0.00");
                    if (double.TryParse(discinfo.ApectRatio, out tmpAR))
                    {
                        discinfo.video.widescreen |= tmpAR >= (discinfo.video.pal ? 1.25 : 1.5);
                        discinfo.video.enhanced16x9 |= tmpAR >= (discinfo.video.pal ? 1.25 : 1.5) && double.Parse(discinfo.ApectRatio) >= 1.78;
                    }
                    discinfo.video.panscan |= titleAttrib.VideoAttributes.panscanPermitted;

                    // Look for features
                    for (int i = 0; i < titleAttrib.ulNumberOfAudioStreams; i++)
                    {
                        // Each stream's language extension name is lower-cased, and hyphens are
                        // removed before the keyword search. One name can raise several flags: for
                        // example, a name containing "director" and "comment" sets both
                        // ProductionNotes and Commentary.
                        discinfo.features.FEATURE_BDLive |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-","").Contains("bdlive");
                        discinfo.features.FEATURE_Bloopers |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("blooper");
                        discinfo.features.FEATURE_Bloopers |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("goof");
                        discinfo.features.FEATURE_Bloopers |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("outtake");
                        discinfo.features.FEATURE_Bloopers |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Replace(" ","").Contains("offshot");
                        discinfo.features.FEATURE_BonusTrailers |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("trailer");
                        discinfo.features.FEATURE_BonusTrailers |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("bonus");
                        discinfo.features.FEATURE_ClosedCaptioned |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("ccnormal");
                        discinfo.features.FEATURE_ClosedCaptioned |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("closed");
                        discinfo.features.FEATURE_Commentary |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("comment");
                        discinfo.features.FEATURE_DeletedScenes |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("deleted");
                        discinfo.features.FEATURE_Documentary |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("documentary");
                        discinfo.features.FEATURE_Interviews |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("interview");
                        discinfo.features.FEATURE_ProductionNotes |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("notes");
                        discinfo.features.FEATURE_ProductionNotes |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("production");
                        discinfo.features.FEATURE_ProductionNotes |= titleAttrib.AudioAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("director");
                    }
                    // Subpicture streams are checked against the same keyword list as the audio
                    // streams above.
                    for (int i = 0; i < titleAttrib.ulNumberOfSubpictureStreams; i++)
                    {
                        discinfo.features.FEATURE_BDLive |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("bdlive");
                        discinfo.features.FEATURE_Bloopers |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("blooper");
                        discinfo.features.FEATURE_Bloopers |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("goof");
                        discinfo.features.FEATURE_Bloopers |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("outtake");
                        discinfo.features.FEATURE_Bloopers |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Replace(" ", "").Contains("offshot");
                        discinfo.features.FEATURE_BonusTrailers |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("trailer");
                        discinfo.features.FEATURE_BonusTrailers |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("bonus");
                        discinfo.features.FEATURE_ClosedCaptioned |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("ccnormal");
                        discinfo.features.FEATURE_ClosedCaptioned |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("closed");
                        discinfo.features.FEATURE_Commentary |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("comment");
                        discinfo.features.FEATURE_DeletedScenes |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("deleted");
                        discinfo.features.FEATURE_Documentary |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("documentary");
                        discinfo.features.FEATURE_Interviews |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("interview");
                        discinfo.features.FEATURE_ProductionNotes |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("notes");
                        discinfo.features.FEATURE_ProductionNotes |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("production");
                        discinfo.features.FEATURE_ProductionNotes |= titleAttrib.SubpictureAttributes[i].LanguageExtension.ToString().ToLower().Replace("-", "").Contains("director");
                    }

                    // Dim2D is derived last, from the anaglyph flag that LookForFeaturesOnDisc may
                    // have set.
                    discinfo.video.Dim2D = !discinfo.video.Dim3DAnaglyph;
                    break;
                case VideoDiscType.Bluray:
                    // Unlike the DVD branch, these assignments overwrite earlier values, so the
                    // disc-wide BDROM properties win on every call.
                    discinfo.video.pal = BDROM.Is50Hz;
                    discinfo.video.ntsc = !BDROM.Is50Hz;
                    discinfo.video.Dim3DBluRay = BDROM.Is3D;
                    discinfo.video.Dim2D = !discinfo.video.Dim3DAnaglyph && !discinfo.video.Dim3DBluRay;
                    // This runs once per ticked playlist, so each line is added only if
                    // FEATURE_Other does not already contain it.
                    discinfo.features.FEATURE_Other += !discinfo.features.FEATURE_Other.Contains("BD+ Copy Protection") && BDROM.IsBDPlus ? "BD+ Copy Protection\r\n" : "";
                    discinfo.features.FEATURE_Other += !discinfo.features.FEATURE_Other.Contains("BD-Java") && BDROM.IsBDJava ? "BD-Java\r\n" : "";
                    discinfo.features.FEATURE_Other += !discinfo.features.FEATURE_Other.Contains("D-BOX Motion Code") && BDROM.IsDBOX ? "D-BOX Motion Code\r\n" : "";
                    // This is a plain assignment, so it replaces any digital-copy flag that file
                    // or folder names raised earlier.
                    discinfo.features.FEATURE_DigitalCopy = BDROM.IsPSP;

                    // The playlist index passed here is the same zero-based list index that
                    // computeRunTime_Click supplies.
                    ScanPlaylistStreams(tix, ref discinfo); // Find additional features such as SDH, Digital Copy, etc. 

                    break;
                default:
                    break;
            }

        }
        #endregion
    }
}
