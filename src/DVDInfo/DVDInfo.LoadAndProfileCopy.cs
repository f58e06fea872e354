/*
 * Loads the main form of a tool for copying and editing collection profiles, and provides static
 * helpers that create, edit and copy profiles through the host's plugin API. On load the form
 * builds rating lookup tables from AlreTro.DVDProfilerData and decides between plugin mode (an API
 * object is present) and standalone mode. It then wires its event handlers, lists optical drives
 * and fills its combo boxes, either from API description constants or from the items the grid
 * cells already hold. CreateNewProfile, EditProfileID and ProfileCopy share the static DVDProAPI
 * reference, which ProfileCopy sets from AlreTro itself. ProfileCopy moves the fields of an
 * AlreTro.DVD into a profile, saves it and reloads it, and on failure removes it again.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Invelos.DVDProfilerPlugin;

namespace DVDInfo
{
    public partial class DVDInfo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs when the form loads. The rating tables depend only on AlreTro.DVDProfilerData. The
        /// combo lists near the end are filled from API constants in plugin mode and from the
        /// cells' existing items otherwise.
        /// </summary>
        private void DVDInfo_Load(object sender, EventArgs e)
        {
            // Both text boxes are created anew here, but only textBoxSource gets a position, size
            // and tab index in this method.
            this.textBoxSource = new System.Windows.Forms.TextBox();
            this.textBoxDetails = new System.Windows.Forms.TextBox();
            this.textBoxSource.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxSource.Location = new System.Drawing.Point(17, 24);
            this.textBoxSource.Name = "textBoxSource";
            this.textBoxSource.Size = new System.Drawing.Size(393, 20);
            this.textBoxSource.TabIndex = 0;

            AlreTro.AlreTro plugin = new AlreTro.AlreTro();
            // The caption joins the plugin name and version, with the minor part padded to two
            // digits: major 3 and minor 5 give 3.05.
            this.Text = plugin.GetName() + " " + plugin.GetVersionMajor().ToString("0") + "." + plugin.GetVersionMinor().ToString("00") + " © 2012 - 2018 telbetec Software";
            // Plugin mode means an API object was supplied by the host program; most API-dependent
            // steps below run only in that mode.
            if (DVDProAPI == null)
                PluginMode = false;
            else
                PluginMode = true;
            // The three rating tables are rebuilt only when locality data is loaded; otherwise
            // they keep whatever they held before.
            if (AlreTro.DVDProfilerData.LocalityData != null)
            {
                allratings = new SortedList();
                uniqueratings = new SortedList();
                duplicateratings = new SortedList();

                // Countries.Name gets one entry per locality, in the same index order as
                // LocalityData.Locality.
                AlreTro.Countries.Name = new string[AlreTro.DVDProfilerData.LocalityData.Locality.Length];
                for (int i = 0; i < AlreTro.DVDProfilerData.LocalityData.Locality.Length; i++)
                {
                    AlreTro.Countries.Name[i] = AlreTro.DVDProfilerData.LocalityData.GetLocality(i);
                }

                for (int i = 0; i < AlreTro.DVDProfilerData.LocalityData.Locality.Length; i++)
                {
                    foreach (var thisratingsystem in AlreTro.DVDProfilerData.LocalityData.Locality[i].Ratings)
                    {
                        if (thisratingsystem != null)
                        {
                            if (thisratingsystem.Rating != null)
                                for (int j = 0; j < thisratingsystem.Rating.Length; j++)
                                {
                                    // Each key is description|rating name|locality ID, so the
                                    // SortedList orders ratings by system description and then by
                                    // name. SortedList.Add throws if the same triple appears
                                    // twice.
                                    string key = thisratingsystem.Description + "|" + thisratingsystem.Rating[j].Name + "|" + AlreTro.DVDProfilerData.LocalityData.Locality[i].ID;
                                    allratings.Add(key, AlreTro.DVDProfilerData.LocalityData.Locality[i].ID);
                                }
                        }

                    }
                }

                // Walks the keys in sorted order and compares each key's rating name with the one
                // just before it. When they match, the name is recorded once in duplicateratings,
                // with the later key as its value. Example: adjacent keys A|R|0 and A|R|7 put R
                // into duplicateratings with the value A|R|7.
                object prev = null;
                foreach (var thiskey in allratings.GetKeyList())
                {
                    if (prev != null)
                    {
                        if (((string)thiskey).Split('|')[1] == ((string)prev).Split('|')[1])
                        {
                            string[] frags = ((string)thiskey).Split('|');
                            if (duplicateratings.IndexOfKey(frags[1]) < 0)
                                duplicateratings.Add(frags[1], thiskey);
                        }
                    }
                    prev = thiskey;
                }

                // Every rating name not recorded as a duplicate goes into uniqueratings, with its
                // locality ID parsed from the third part of the key. For example, a lone key B|U|3
                // gives uniqueratings["U"] = 3. Int32.Parse throws if that part is not a whole
                // number.
                foreach (var thiskey in allratings.GetKeyList())
                {
                    string[] frags = ((string)thiskey).Split('|');
                    if (duplicateratings.IndexOfKey(frags[1]) < 0)
                    {
                        if (uniqueratings.IndexOfKey(frags[1]) < 0)
                        {
                            uniqueratings.Add(frags[1], Int32.Parse(frags[2]));
                        }
                    }
                }
            }
            // When the plugin is a client of a shared database, the user is told so. The checks
            // below then hide the three menu items and skip DiscoverValues.
            if (AlreTro.AlreTro.clientofShared)
            {
                DVDProAPI.ShowNotification("AlreTro Features adjusted due to Remote Database.", "Alert");
            }
            if (PluginMode & !AlreTro.AlreTro.clientofShared)
                DiscoverValues();
            this.menuItem3.Visible = PluginMode & !AlreTro.AlreTro.clientofShared;
            this.menuItem4.Visible = PluginMode & !AlreTro.AlreTro.clientofShared;
            this.menuItem5.Visible = PluginMode & !AlreTro.AlreTro.clientofShared;
            this.optionalTag.Text = "";
            this.axWindowsMediaPlayer1.uiMode = "none";
            // With these DataError handlers attached, the grids log bad cell values instead of
            // showing their default error dialog.
            this.audio.DataError += new DataGridViewDataErrorEventHandler(audio_DataError);
            this.subtitles.DataError += new DataGridViewDataErrorEventHandler(subtitles_DataError);
            this.upcean.MouseHover += new System.EventHandler(this.upcean_MouseHover);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            // MouseUp, MouseMove and MouseDown each get two handlers on the form; both run, in the
            // order they were added.
            this.MouseUp += new MouseEventHandler(DVDInfo_MouseUp);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(MyMouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(MyMouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(MyMouseDown);
            // Mouse events over the media player arrive through the control's own events, which
            // get separate handlers here.
            this.axWindowsMediaPlayer1.MouseDownEvent += new AxWMPLib._WMPOCXEvents_MouseDownEventHandler(axWindowsMediaPlayer1_MouseDownEvent);
            this.axWindowsMediaPlayer1.MouseMoveEvent += new AxWMPLib._WMPOCXEvents_MouseMoveEventHandler(axWindowsMediaPlayer1_MouseMoveEvent);
            this.axWindowsMediaPlayer1.MouseUpEvent += new AxWMPLib._WMPOCXEvents_MouseUpEventHandler(axWindowsMediaPlayer1_MouseUpEvent);
            // This handler catches unhandled UI-thread exceptions for the whole application, not
            // just this form, until the form closes.
            System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            this.Resize += new EventHandler(MainForm_Resize);
            bHaveMouse = false;
            this.upcean.Text = "";
            // Only optical drives are listed. A ready drive shows its root plus any volume label
            // in parentheses, for example D:\(MOVIE). A drive that is not ready shows its root
            // alone, since its label can't be read then.
            drives = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo drive in drives)
            {
                if (drive.DriveType == System.IO.DriveType.CDRom)
                {

                    if (drive.IsReady)
                    {
                        comboBox1.Items.Add(drive.RootDirectory + (String.IsNullOrEmpty(drive.VolumeLabel) ? "" : "(" + drive.VolumeLabel + ")"));
                    }
                    else
                    {
                        comboBox1.Items.Add(drive.RootDirectory);
                    }
                }
            }
            // The first drive is selected only when at least one was found; with none, the combo
            // stays empty with no selection.
            if (comboBox1.Items.Count > 0)
                comboBox1.SelectedIndex = 0;
            if (PluginMode)
            {
                //create/define combos for central Options area
                ArrayList collectionTypes = new ArrayList();
                // Collection types start with these three fixed entries, followed by whatever
                // GetCategories returns.
                collectionTypes.Add("Owned");
                collectionTypes.Add("Ordered");
                collectionTypes.Add("Wish List");
                collectionTypes.AddRange(GetCategories());
                combo_collectionType.DataSource = collectionTypes;
                //get all values for audio column combos
                {
                    contlist = new ArrayList();
                    string val = "";
                    // Description constants of type 1 are probed for IDs 0 to 100, and IDs with a
                    // null or empty description are skipped, so gaps in the numbering do no harm.
                    // The same probe is used below for types 2, 3 and 9, each with its own upper
                    // bound.
                    for (int id = 0; id <= 100; id++)
                    {
                        val = DVDProAPI.GetDescriptionByConstant(1, id, 0);
                        if (val != null && val != "")
                        {
                            contlist.Add(val);
                        }
                    }
                    contlist.Sort();
                    // Row 0's cells take the lists in place: Mono's Cells[...] setter inserts a
                    // cell instead of replacing one.
                    ((DataGridViewComboBoxCell)this.audio.Rows[0].Cells["country"]).DataSource = contlist;
                    // The format and channel lists are not sorted, so they keep the order of their
                    // constant IDs, unlike the content and locality lists.
                    formatlist = new ArrayList();
                    for (int id = 0; id <= 50; id++)
                    {
                        val = DVDProAPI.GetDescriptionByConstant(2, id, 0);
                        if (val != null && val != "")
                        {
                            formatlist.Add(val);
                        }
                    }
                    ((DataGridViewComboBoxCell)this.audio.Rows[0].Cells["format"]).DataSource = formatlist;
                    channellist = new ArrayList();
                    for (int id = 0; id <= 20; id++)
                    {
                        val = DVDProAPI.GetDescriptionByConstant(3, id, 0);
                        if (val != null && val != "")
                        {
                            channellist.Add(val);
                        }
                    }
                    ((DataGridViewComboBoxCell)this.audio.Rows[0].Cells["channels"]).DataSource = channellist;
                    // Locality names come from constant type 9, IDs 0 to 80, and are sorted
                    // alphabetically for combolocality.
                    countrylist = new ArrayList();
                    for (int i = 0; i <= 80; i++)
                    {
                        val = DVDProAPI.GetDescriptionByConstant(9, i, 0);
                        if (val != null && val != "")
                        {
                            countrylist.Add(val);
                        }
                    }
                    countrylist.Sort();
                    this.combolocality.DataSource = countrylist;
                    string tmpstr = "";

                    // The locality guessed from the current culture is selected first. In this
                    // branch the profile-based selection further down always replaces it.
                    GetCountryFromCultureInfo(ref tmpstr);
                    combolocality.SelectedItem = tmpstr;
                    subtitlelist = new ArrayList();
                    // Subtitle choices don't come from the API: the cell's existing items are
                    // copied, sorted and bound back as its data source.
                    subtitlelist.AddRange(((DataGridViewComboBoxCell)this.subtitles.Rows[0].Cells[0]).Items);
                    subtitlelist.Sort();
                    ((DataGridViewComboBoxCell)this.subtitles.Rows[0].Cells[0]).DataSource = subtitlelist;
                }
                // The displayed profile's ID is split at its first dot. The part before goes into
                // upcean, and the rest, with its dots removed, is read as the locality ID.
                // Example: 012345678905.2 gives upcean 012345678905 and locality 2, while an ID
                // without a dot gives locality 0.
                IDVDInfo dvdid = DVDProAPI.GetDisplayedDVD();
                string tmpString = "";
                int locid = 0;
                int pos = 0;
                pos = dvdid.GetProfileID().IndexOf(".");
                if (pos >= 0)
                {
                    upcean.Text = dvdid.GetProfileID().Substring(0, pos);
                    tmpString = dvdid.GetProfileID().Substring(pos).Replace(".", "");
                }
                else
                {
                    upcean.Text = dvdid.GetProfileID();
                    tmpString = "0";
                }
                // If the suffix isn't a number, the locality falls back to United States;
                // otherwise the description for that locality constant is selected.
                if (int.TryParse(tmpString, out locid))
                {
                    combolocality.SelectedItem = DVDProAPI.GetDescriptionByConstant(9, locid, 0);
                }
                else
                {
                    combolocality.SelectedItem = "United States";
                }
            }
            else
            {
                // Outside plugin mode the lists are built from the items the grid cells already
                // hold. They are sorted and bound back, addressed by column index rather than by
                // column name.
                contlist.AddRange(((DataGridViewComboBoxCell)this.audio.Rows[0].Cells[0]).Items);
                contlist.Sort();
                ((DataGridViewComboBoxCell)this.audio.Rows[0].Cells[0]).DataSource = contlist;
                formatlist.AddRange(((DataGridViewComboBoxCell)this.audio.Rows[0].Cells[1]).Items);
                formatlist.Sort();
                ((DataGridViewComboBoxCell)this.audio.Rows[0].Cells[1]).DataSource = formatlist;
                channellist.AddRange(((DataGridViewComboBoxCell)this.audio.Rows[0].Cells[2]).Items);
                channellist.Sort();
                ((DataGridViewComboBoxCell)this.audio.Rows[0].Cells[2]).DataSource = channellist;
                subtitlelist.AddRange(((DataGridViewComboBoxCell)this.subtitles.Rows[0].Cells[0]).Items);
                subtitlelist.Sort();
                ((DataGridViewComboBoxCell)this.subtitles.Rows[0].Cells[0]).DataSource = subtitlelist;
            }
        }
        /// <summary>
        /// Shows only the exception message and doesn't rethrow, so the application keeps running
        /// after the error.
        /// </summary>
        private void Application_ThreadException(System.Object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.Message, "Unhandled Exception: Report to Author");
        }

        private void DVDInfo_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        private void axWindowsMediaPlayer1_PositionChange(object sender, AxWMPLib._WMPOCXEvents_PositionChangeEvent e)
        {
        }

        private void subtitles_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // The log entry names the grid, plus the column and row indexes of the value it
            // rejected.
            putLog("Error entering data in: " + ((System.Windows.Forms.DataGridView)sender).Name + ", Column: " + e.ColumnIndex.ToString() + ", Row: " + e.RowIndex.ToString());
        }
        private void audio_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            putLog("Error entering data in: " + ((System.Windows.Forms.DataGridView)sender).Name + ", Column: " + e.ColumnIndex.ToString() + ", Row: " + e.RowIndex.ToString());
        }

        private void upcean_MouseHover(object sender, System.EventArgs e)
        {
            // A new ToolTip is created on every hover and shown on the control that raised the
            // event.
            ToolTip tip = new ToolTip();
            tip.Show("Enter a valid UPC or EAN, a Manual ID, or Disc ID", (System.Windows.Forms.Control)sender, 0);
        }

        /// <summary>
        /// Returns true only when it created and saved a new profile. An empty profileid, or a
        /// lookup that returns null, gives false at once. A new profile is made only when the
        /// lookup returns an object whose ID differs from profileid or can't be read; a matching ID
        /// also gives false.
        /// </summary>
        public static bool CreateNewProfile(out IDVDInfo dvdid, string profileid, string title, int UPCLocality, int CollectionType)
        {
            String tmpStr = "";
            dvdid = null;
            if (profileid == "")
                return false;
            DVDProAPI.DVDByProfileID(out dvdid, profileid, -1, -1);
            if (dvdid == null)
                return false;
            try
            {
                tmpStr = dvdid.GetProfileID();
            }
            catch
            {
                tmpStr = "";
            }
            if (tmpStr != profileid)
            {
                if (profileid != "")
                {
                    dvdid = DVDProAPI.CreateDVD();
                    // A nonzero locality is appended after a dot: profileid 012345678905 with
                    // locality 2 becomes 012345678905.2. Locality 0 leaves the ID bare, which the
                    // load method reads back as locality 0.
                    if (UPCLocality == 0)
                        dvdid.SetProfileID(profileid);
                    else
                        dvdid.SetProfileID(profileid + "." + UPCLocality.ToString());
                }
                else
                    return false;
                // A null title is stored as an empty string. The new profile counts as one item
                // and gets the given collection type.
                if (title == null) title = "";
                dvdid.SetTitle(title);

                dvdid.SetCollectionType(CollectionType);
                dvdid.SetCountAs(1);
                DVDProAPI.SaveDVDToCollection(dvdid);
                // After the save, the profile is flagged as changed and its row in the host's list
                // display is refreshed.
                dvdid.SetChangesMadeIndicator(true);
                DVDProAPI.UpdateProfileInListDisplay(dvdid.GetProfileID());
                return true;
            }
            else
                return false;
        }
        public static void AddTag(ref IDVDInfo dvdid, string tag)
        {
            // Adds one tag to the given profile through its own AddTag.
            dvdid.AddTag(tag);
        }
        public static void EditProfileID(string profileid)
        {
            IDVDInfo dvdid;
            // Looks up the profile by ID and opens it in the host's edit dialog, with both of that
            // call's flags set to true.
            DVDProAPI.DVDByProfileID(out dvdid, profileid, -1, -1);
            // The edit dialog runs before the save; only when it returns true are the user's edits
            // stored and the displayed profile reloaded.
            if (!DVDProAPI.DisplayDVDEdit(dvdid, true, true))
                return;
            DVDProAPI.SaveDVDToCollection(dvdid);
            dvdid.SetChangesMadeIndicator(true);
            DVDProAPI.ReloadCurrentDVD();
        }
        /// <summary>
        /// Copies an AlreTro.DVD into an existing profile field by field, saves it, requeries the
        /// database and looks the profile up again, so on return dvdid refers to the freshly loaded
        /// profile. maxmanid rises once on entry and once more on success: 10 becomes 12 after a
        /// good copy and 11 after a failed one.
        /// </summary>
        internal static void ProfileCopy(ref IDVDInfo dvdid, AlreTro.DVD dvdid2, bool CastCrew, bool fromxml, ref long maxmanid)
        {
            // Formatted ratings without a hyphen are mapped to their hyphenated names before the
            // rating lookup, for example PG13 to PG-13; other names pass through unchanged.
            SortedList hyphenatedRatings = new SortedList();
            hyphenatedRatings.Add("PG13", "PG-13");
            hyphenatedRatings.Add("TV14", "TV-14");
            hyphenatedRatings.Add("NC17", "NC-17");
            // This static method can run without the form having loaded, so the API reference is
            // taken from AlreTro first.
            DVDProAPI = AlreTro.AlreTro.DVDProfilerAPI;
            string descriptionSideA = "";
            string descriptionSideB = "";
            string discIDSideA = "";
            string discIDSideB = "";
            string labelSideA = "";
            string labelSideB = "";
            string role = "";
            bool voice = false;
            bool uncredited = false;
            bool dualLayeredSideA = false;
            bool dualLayeredSideB = false;
            bool puppeteer = false;
            string firstName = "";
            string dividerCaption = "";
            string lastName = "";
            string middleName = "";
            // profileid is read before any copying, so the catch block can still find and remove
            // the profile if the copy fails early.
            string profileid = dvdid.GetProfileID();
            string creditedAs = "";
            string eventNote = "";
            string location = "";
            string slot = "";

            string userLastName, userFirstName;
            DateTime eventTimeStamp;
            int eventType;
            int step = 0;
            int birthYear;
            int creditType;
            int creditSubtype;

            int reviewFilm, reviewVideo, reviewAudio, reviewExtras;
            bool mediaDVD = false;
            bool mediaHDDVD = false;
            bool mediaBluRay = false;
            bool mediaUltraHD = false;

            maxmanid++;
            try
            {
                int ratingAge, ratingVariant = 0;
                // The source's locality string is parsed as an int to find the rating system name.
                // A locality that is not numeric throws and ends in the catch block.
                string strRatingSystem = AlreTro.DVDProfilerData.LocalityData.GetRatingSystem(int.Parse(dvdid2.Locality), dvdid2.RatingSystem);
                ratingAge = 0;
                string age, variant, ratingName = "";
                ratingName = dvdid2.GetFormattedRating();
                if (hyphenatedRatings.ContainsKey(dvdid2.GetFormattedRating()))
                {
                    ratingName = (string)hyphenatedRatings[dvdid2.GetFormattedRating()];
                }
                // Age and variant come back as strings; any that don't parse as integers become 0
                // before SetRating.
                AlreTro.DVDProfilerData.LocalityData.GetRatingInfo(dvdid2.Locality, strRatingSystem, ratingName, out age, out variant);
                if (!int.TryParse(age, out ratingAge))
                    ratingAge = 0;
                if (!int.TryParse(variant, out ratingVariant))
                    ratingVariant = 0;
                dvdid.SetRating(dvdid2.RatingSystem, ratingAge, ratingVariant);
                dvdid.SetRatingDescription(dvdid2.RatingDetails);
                dvdid.SetCountAs(dvdid2.GetCountAs());
                dvdid.SetExclusion(6, dvdid2.GetExclusion(6));
                dvdid.SetExclusion(5, dvdid2.GetExclusion(5));
                dvdid.SetExclusion(3, dvdid2.GetExclusion(3));
                dvdid.SetExclusion(2, dvdid2.GetExclusion(2));
                dvdid.SetExclusion(1, dvdid2.GetExclusion(1));
                dvdid.SetExclusion(4, dvdid2.GetExclusion(4));
                dvdid.SetChangesMadeIndicator(dvdid2.GetChangesMadeIndicator());
                dvdid.SetColorType(dvdid2.formatcolor);
                dvdid.SetDimensions(dvdid2.dimensions.Dim2D, dvdid2.dimensions.Dim3DAnaglyph, dvdid2.dimensions.Dim3DBluRay);
                bool regionA, regionB, regionC;
                dvdid2.GetBDRegions(out regionA, out regionB, out regionC);
                dvdid.SetBDRegions(regionA, regionB, regionC);
                // Contributable changes are flagged as made for every copy, whatever the source
                // says.
                dvdid.SetContributableChangesMade(true);
                dvdid.SetCollectionType(dvdid2.GetCollectionType());
                step++;
                dvdid.SetTitle(dvdid2.GetTitle());
                step++;
                // Text getters that may return null are passed on as empty strings through ??.
                dvdid.SetCollectionNumber(dvdid2.GetCollectionNumber() ?? "");
                step++;
                dvdid.SetOriginalTitle(dvdid2.GetOriginalTitle() ?? "");
                step++;
                dvdid.SetSortTitle(dvdid2.GetSortTitle() ?? "");
                step++;
                dvdid.SetWishPriority(dvdid2.GetWishPriority());
                step++;
                // Box-set children, discs, events, tags and subtitles are added to whatever the
                // target already holds; this method does not clear those target lists first.
                for (int i = 0; i < dvdid2.GetBoxSetContentCount(); i++)
                {
                    dvdid.AddBoxSetContent(dvdid2.GetBoxSetContentByIndex(i));
                }

                // handle locks before setting Custom Media Type
                for (int x = 0; x <= 23; x++)
                {
                    dvdid.SetLockByID(x, dvdid2.GetLockByID(x));
                }
                dvdid.SetNotes(dvdid2.GetNotes() ?? "");
                step++;
                // Price value and currency are copied only when the source has a price, so an
                // empty source price leaves the target's price as it was.
                if (!dvdid2.PurchasePriceIsEmpty())
                {
                    dvdid.SetPurchasePriceValue(dvdid2.GetPurchasePriceValue());
                    dvdid.SetPurchasePriceCurrency(dvdid2.GetPurchasePriceCurrency());
                }
                dvdid.SetPurchasePlace(dvdid2.GetPurchasePlace());
                step++;
                dvdid.SetPurchasePlaceIsOnline(dvdid2.GetPurchasePlaceIsOnline());
                dvdid.SetPurchasePlaceWebsite(dvdid2.GetPurchasePlaceWebsite());
                dvdid.SetPurchaseDate(dvdid2.GetPurchaseDate());
                dvdid2.GetReview(out reviewFilm, out reviewVideo, out reviewAudio, out reviewExtras);
                step++;
                dvdid.SetReview(reviewFilm, reviewVideo, reviewAudio, reviewExtras);
                step++;
                for (int i = 0; i < dvdid2.GetDiscCount(); i++)
                {
                    // A null disc entry in the source is replaced with a new AlreTro.Disc before
                    // it is read, which changes the source object too. Events get the same
                    // treatment below.
                    if (dvdid2.discs[i] == null) dvdid2.discs[i] = new AlreTro.Disc();
                    dvdid2.GetDiscByIndex(i, out descriptionSideA, out descriptionSideB, out discIDSideA, out discIDSideB, out labelSideA, out labelSideB, out dualLayeredSideA, out dualLayeredSideB, out location, out slot);
                    dvdid.AddDisc(descriptionSideA, descriptionSideB, discIDSideA, discIDSideB, labelSideA, labelSideB, dualLayeredSideA, dualLayeredSideB, location, slot);
                }
                step++;
                for (int i = 0; i < dvdid2.GetEventCount(); i++)
                {
                    if (dvdid2.events[i] == null) dvdid2.events[i] = new AlreTro.Events();
                    dvdid2.GetEventByIndex(i, out userFirstName, out userLastName, out eventType, out eventTimeStamp, out eventNote);
                    dvdid.AddEvent(userFirstName, userLastName, eventType,
                        eventTimeStamp, eventNote);
                }
                step++;

                for (int i = 0; i < dvdid2.GetTagCount(); i++)
                {
                    dvdid.AddTag(dvdid2.GetTagByIndex(i));
                }
                step++;
                dvdid.SetCaseID(dvdid2.GetCaseID());
                step++;
                dvdid.SetCountryOfOrigin(0, dvdid2.GetCountryOfOrigin());
                step++;
                dvdid.SetDVDReleaseDate(dvdid2.GetDVDReleaseDate());
                step++;
                dvdid.SetEasterEggs(dvdid2.GetEasterEggs() ?? "");
                step++;
                dvdid.SetEdition(dvdid2.GetEdition() ?? "");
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
                dvdid2.GetCustomMediaType(out string customMediaType);
                step++;
                // The custom media type is set only when the source has a non-empty one; otherwise
                // the target's value stays.
                if (customMediaType != "" && customMediaType != null)
                    dvdid.SetCustomMediaType(customMediaType);
                step++;
                dvdid.SetOverview(dvdid2.GetOverview() ?? "");
                step++;
                dvdid.SetProductionYear(dvdid2.GetProductionYear());
                step++;
                dvdid.SetRuntime(dvdid2.GetRuntime());
                step++;
                dvdid.SetSRPCurrency(dvdid2.GetSRPCurrency());
                step++;
                dvdid.SetSRPValue(dvdid2.GetSRPValue());
                step++;
                dvdid.SetVideoStandard(dvdid2.GetVideoStandard());
                step++;
                dvdid.SetAspectRatio(dvdid2.GetAspectRatio() ?? "");
                step++;

                for (int i = 0; i < dvdid2.GetSubtitleCount(); i++)
                {
                    dvdid.AddSubtitle(dvdid2.GetSubtitleByIndex(i));
                }
                step++;

                // Audio tracks, genres, regions, studios and media companies are addressed from 1,
                // features from 0. Audio tracks, features, genres and media companies follow the
                // lengths of the source arrays, while regions stop at 6 and studios at 3.
                for (int x = 1; x <= dvdid2.AudioChannels.Length; x++)
                {

                    dvdid2.GetAudioTrack(x, out int audioContent, out int audioFormat, out int audioChannels);
                    dvdid.SetAudioTrack(x, audioContent, audioFormat, audioChannels);
                }
                step++;

                for (int x = 0; x < dvdid2.Features.Length; x++)
                {
                    dvdid.SetFeatureByID(x, dvdid2.GetFeatureByID(x));
                }

                dvdid.SetOtherFeatures(dvdid2.OtherFeatures);
                step++;
                for (int x = 1; x <= dvdid2.Genres.Length; x++)
                {
                    dvdid.SetGenre(x, dvdid2.GetGenre(x));
                }
                step++;
                for (int x = 1; x <= 6; x++)
                {
                    dvdid.SetRegionByID(x, dvdid2.GetRegionByID(x));
                }
                step++;
                for (int x = 1; x <= 3; x++)
                {
                    dvdid.SetStudio(x, dvdid2.GetStudio(x));
                }
                step++;
                for (int x = 1; x <= dvdid2.MediaCompanies.Length; x++)
                {
                    dvdid.SetMediaCompany(x, dvdid2.GetMediaCompany(x));
                }
                step++;
                string src;
                // Cover images are copied only when the source did not come from XML. All four
                // combinations of the two flags are fetched and passed to CopyImage.
                if (!fromxml)
                {
                    src = dvdid2.GetCoverImageFilename(true, true);
                    CopyImage(src, ref dvdid);
                    src = dvdid2.GetCoverImageFilename(true, false);
                    CopyImage(src, ref dvdid);
                    src = dvdid2.GetCoverImageFilename(false, true);
                    CopyImage(src, ref dvdid);
                    src = dvdid2.GetCoverImageFilename(false, false);
                    CopyImage(src, ref dvdid);
                }
                if (CastCrew)
                {
                    // The target cast is cleared and rebuilt only when the source has actors; with
                    // none, the existing cast is kept as it is.
                    if (dvdid2.actors.Length > 0)
                    {
                        dvdid.ClearCast();
                        for (int i = 0; i < dvdid2.GetCastCount(); i++)
                        {
                            dvdid2.GetCastByIndex(i, out firstName, out middleName, out lastName, out birthYear, out role, out creditedAs, out voice, out uncredited);
                            // An entry with neither a first nor a last name is a divider.
                            // Dividers whose type is 0 or less are dropped.
                            if ((firstName == null && lastName == null) || (firstName == "" && lastName == ""))
                            {
                                dvdid2.GetCastDivderByIndex(i, out dividerCaption, out int dividerType);
                                if (dividerType > 0)
                                {
                                    dvdid.AddCastDivider(dividerCaption, dividerType);
                                }
                            }
                            else
                            {
                                // The last argument is always false here, because puppeteer is
                                // never changed in this method.
                                dvdid.AddCast(firstName, middleName, lastName, birthYear, role, creditedAs, voice, uncredited, puppeteer);
                            }
                        }
                    }
                    step++;

                    // Crew follows the same rule as cast. A crew divider also carries a credit
                    // type, which is read into creditType and passed to AddCrewDivider.
                    if (dvdid2.crew.Length > 0)
                    {
                        dvdid.ClearCrew();
                        for (int i = 0; i < dvdid2.GetCrewCount(); i++)
                        {
                            dvdid2.GetCrewByIndex(i, out firstName, out middleName, out lastName, out birthYear, out creditType, out creditSubtype, out creditedAs);
                            if ((firstName == null && lastName == null) || (firstName == "" && lastName == ""))
                            {
                                dvdid2.GetCrewDivderByIndex(i, out dividerCaption, out int dividerType, out creditType);
                                if (dividerType > 0)
                                {
                                    dvdid.AddCrewDivider(dividerCaption, dividerType, creditType);
                                }
                            }
                            else
                            {
                                dvdid.AddCrew(firstName, middleName, lastName, birthYear, creditType, creditSubtype, creditedAs);
                            }
                        }
                    }
                }
                // The profile ID is read again just before saving, so the catch block removes the
                // profile under its current ID.
                profileid = dvdid.GetProfileID();
                step++;
                DVDProAPI.SaveDVDToCollection(dvdid);
                step++;
                dvdid.SetChangesMadeIndicator(true);
                // After the requery, the profile is fetched again by ID and dvdid is replaced with
                // it. The loan due date is then set on that fresh object, after the save.
                DVDProAPI.RequeryDatabase();
                step++;
                DVDProAPI.DVDByProfileID(out dvdid, profileid, -1, -1);
                step++;
                dvdid.SetLoanDue(dvdid2.GetLoanDue());
                step++;
                DVDProAPI.UpdateProfileInListDisplay(profileid);
                step++;
                maxmanid++;
                step++;
                // DoEvents lets the UI handle its pending messages before control returns to the
                // caller.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                // On any failure, the profile is looked up again by profileid and removed from the
                // collection. The caller's dvdid is replaced by that lookup, and the exception is
                // logged, not passed on.
                putLog("Error - Profile copy: " + ex.Message);
                // The database is requeried before the lookup and again after the removal.
                DVDProAPI.RequeryDatabase();
                DVDProAPI.DVDByProfileID(out dvdid, profileid, -1, -1);
                // The profile is removed only when the lookup returned one whose ID is not null.
                if (dvdid.GetProfileID() != null)
                    DVDProAPI.RemoveDVDFromCollection(dvdid.GetProfileID(), false);
                DVDProAPI.RequeryDatabase();
                step++;
            }
        }
    }
}
