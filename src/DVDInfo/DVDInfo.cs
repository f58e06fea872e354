/*
 * Holds the state of the main form and wires it to the DVD Profiler plugin API. The form keeps
 * disc-reading state (DirectShow DVD interfaces, a BDInfo BDROM and parsed attributes), two
 * players (the Windows Media Player control or a DirectShow graph, picked by whichPlayer) and
 * profile data shared through static fields. The constructor wires the handlers below, and
 * selecting menuItem2 rebuilds a box-set submenu from newdvdid. A submenu click swaps newdvdid to
 * the chosen profile just long enough for menuItem5_Click to run, then looks the earlier profile
 * up again. DiscoverValues and GetCategories read genre and category data through the static
 * DVDProAPI, which must be assigned before either is called.
 */
#region Using directives

using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Text.RegularExpressions;

using AxWMPLib;
using WMPLib;

using DirectShowLib;
using DirectShowLib.Dvd;

using Invelos.DVDProfilerPlugin;
using BDInfo;

using static DVDInfo.ParseIFO;
using AlreTro;
using OperatingSystem = System.OperatingSystem;
#endregion

namespace DVDInfo
{
    public partial class DVDInfo : System.Windows.Forms.Form
    {
        private bool Debugging =false;

        // Class level declarations
        private BDInfo.BDROM BDROM = null;
        private int CustomPlaylistCount = 0;
        private ListViewColumnSorter PlaylistColumnSorter;
        public TextBox textBoxDetails;
        public TextBox textBoxSource;
        private ScanBDROMResult ScanResult = new ScanBDROMResult();
        /// <summary>
        /// Shared by every instance and by the static helpers; newitem_Click, DiscoverValues and
        /// GetCategories call through it with no null check.
        /// </summary>
        public static IDVDProfilerAPI DVDProAPI;
        public static IDVDInfo dvdid;
        /// <summary>
        /// Profile whose box-set contents fill the menuItem5 submenu; newitem_Click replaces it
        /// briefly and then looks it up again by its ID.
        /// </summary>
        public static IDVDInfo newdvdid;
        /// <summary>
        /// These IDs and counts start at -1, a value no real count of zero or more can take.
        /// </summary>
        private long discID = -1;
        private int NumOfVolumes = -1;
        private int NumOfTitles = -1;
        private int Volume = -1;
        private DvdDiscSide Side;
        private int NumOfChapters = -1;
        private int NumOfLanguages = -1;
        /// <summary>
        /// Drive list read once, when the form is built; drives mounted later are not in this
        /// array.
        /// </summary>
        private DriveInfo[] drives = DriveInfo.GetDrives();

        private DvdDecoderCaps dcaps = new DvdDecoderCaps();
        private DvdTitleAttributes Title = new DvdTitleAttributes();
        private DvdMenuAttributes DVDMenu = new DvdMenuAttributes();
        private DvdTimeCodeFlags tcflags;
        private DvdHMSFTimeCode totaltime = new DvdHMSFTimeCode();
        private DVD_Time_Type featureruntime = new DVD_Time_Type();
        private string BDFeatureM2TS = "";
        private ulong maxClipSize = 0;
        private int featureTitle = 1;
        private DvdAudioAttributes audioatr = new DvdAudioAttributes();
        private DvdVideoAttributes defaultvideoattributes = new DvdVideoAttributes();
        private DvdAudioAttributes defaultaudioattributes = new DvdAudioAttributes();
        private VideoDiscType disctype = VideoDiscType.UnknownFormat;
        private DvdAudioAttributes audioattributes = new DvdAudioAttributes();
        private Layers layers = Layers.UnknownLayers;
        private string diskdir = "";
        private int defaultaudioformat = 0;
        private int defaultaudiolanguage = 0;
        private DvdAudioLangExt audioext = new DvdAudioLangExt();
        private int defaultmenulanguage = 0;
        private int defaultsublanguage = 0;
        private DvdSubPictureLangExt subpictureext = new DvdSubPictureLangExt();
        private PicForm video = new PicForm();
        private int actuallanguages = 0;
        /// <summary>
        /// Fixed culture, so anything formatted through it does not change with the user's regional
        /// settings.
        /// </summary>
        private CultureInfo culture = new CultureInfo("en-us");
        private const int DVD_DEFAULT_AUDIO_STREAM = 15;
        private const int DVD_DEFAULT_VIDEO_STREAM = 15;
        private int totalangles = 0;
        private int currentangle = 0;

        private System.Collections.ArrayList channellist = new System.Collections.ArrayList();
        private System.Collections.ArrayList contlist = new System.Collections.ArrayList();
        private System.Collections.ArrayList formatlist = new System.Collections.ArrayList();
        private System.Collections.ArrayList countrylist = new System.Collections.ArrayList();
        private System.Collections.ArrayList subtitlelist = new System.Collections.ArrayList();
        private System.Collections.ArrayList dvdItems = new System.Collections.ArrayList();
        public static LocalitiesDod locd;

        private bool bHaveMouse;
        private Point ptOriginal;
        private Point ptLast;

        /// <summary>
        /// Filled by DiscoverValues: a blank first entry followed by the genre names from
        /// AllGenres.
        /// </summary>
        internal static System.Collections.ArrayList GenreDataSource;
        
        /// <summary>
        /// Keyed list, so its Values come back in key order when copied into GenreDataSource.
        /// </summary>
        internal static SortedList AllGenres;
        
        /// <summary>
        /// Set by both upcean handlers; true only after the text matched one of the three accepted
        /// ID forms.
        /// </summary>
        private bool validUPC = false;
        private DiscInfo discinfo = new DiscInfo();
        private PlayState playState;
        private MenuMode menuMode;
        private bool fullScreen;

        private IDvdCmd  cmdOption;
        private bool     pendingCmd;

        private IDvdGraphBuilder   dvdGraph;
        private IDvdControl2       dvdCtrl;
        private IDvdInfo2          dvdInfo;
        private IVideoWindow       videoWin;
        private IGraphBuilder      graphBuilder;
        private IMediaControl      mediaCtrl;
        private IMediaEventEx      mediaEvt;
        private IVideoFrameStep    videoStep;

        private DvdHMSFTimeCode    currnTime = new DvdHMSFTimeCode();
        private int                currnTitle;
        private int                currnChapter;
        private DvdDomain          currnDomain;

        private const int WM_DVD_EVENT = 0x0800 + 2;    // WM_APP + 2
        private const int WS_CHILD = 0x40000000;     // attributes:child window
        private const int WS_CLIPCHILDREN = 0x02000000;  // attributes:doesn't paint over child windows
        private const int WS_CLIPSIBLINGS = 0x04000000;  // attributes:doesn't paint over sibling windows

        private System.Windows.Forms.Timer photoclick = new System.Windows.Forms.Timer();
        /// <summary>
        /// Starts as "WMP", and the constructor sets it again along with showing the player
        /// control.
        /// </summary>
        private string whichPlayer = "WMP";
        private BackgroundWorker InitBDROMWorker = null;
        private IContainer components = null;

        private RichTextBox richTextBox1;
        private Label label2;
        private ComboBox comboBox1;
        private Button goScan;
        private TreeView treeView1;
        private Label label3;
        private Button button2;
        private Button button3;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label5;
        private Label label4;
        private GroupBox groupBox7;
        private RichTextBox otherfeatures;
        private GroupBox groupBox6;
        private GroupBox groupBox4;
        private Label label12;
        private GroupBox groupBox3;
        private Label label13;
        private Label label14;
        private GroupBox groupBox5;
        private Label label16;
        private DataGridView audio;
        private ComboBox combo_aspect;
        private CheckBox cb_ntsc;
        private CheckBox cb_pal;
        private CheckBox cb_widescreen;
        private CheckBox cb_fullscreen;
        private CheckBox cb_16x9;
        private CheckBox cb_panscan;
        private CheckBox cb_regions_7;
        private CheckBox cb_regions_6;
        private CheckBox cb_regions_5;
        private CheckBox cb_regions_4;
        private CheckBox cb_regions_3;
        private CheckBox cb_regions_2;
        private CheckBox cb_regions_8;
        private CheckBox cb_regions_1;
        private CheckBox cb_region_C;
        private CheckBox cb_region_B;
        private CheckBox cb_region_A;
        private ComboBox combo_side;
        private ComboBox combo_mediatype;
        private ComboBox combo_layers;
        private ComboBox combolocality;
        private TextBox upcean;
        private TextBox disclabel;
        private CheckBox ft_bdlive;
        private CheckBox ft_gallery;
        private CheckBox ft_storyboard;
        private CheckBox ft_outtakes;
        private CheckBox ft_pictureinpicture;
        private CheckBox ft_digitalcopy;
        private CheckBox ft_musicvideos;
        private CheckBox ft_interviews;
        private CheckBox ft_bonus;
        private CheckBox ft_trailers;
        private CheckBox ft_multiangle;
        private CheckBox ft_games;
        private CheckBox ft_dvdromcontent;
        private CheckBox ft_scenecaccess;
        private CheckBox ft_deleted;
        private CheckBox ft_commentary;
        private CheckBox ft_prodnotesbios;
        private CheckBox ft_closedcaptioned;
        private CheckBox ft_THX;
        private CheckBox ft_featurettes;
        private Label label9;
        private DataGridView subtitles;
        private MaskedTextBox runningtime;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem menuTopFile;
        private System.Windows.Forms.MenuItem menuFileCloseDVD;
        private System.Windows.Forms.MenuItem menuFileSep1;
        private System.Windows.Forms.MenuItem menuFileExit;
        private System.Windows.Forms.MenuItem menuTopPlayback;
        private System.Windows.Forms.MenuItem menuPbackPlay;
        private System.Windows.Forms.MenuItem menuPbackPause;
        private System.Windows.Forms.MenuItem menuPbackStop;
        private System.Windows.Forms.MenuItem menuPbackStepFw;
        private System.Windows.Forms.MenuItem menuPbackSep1;
        private System.Windows.Forms.MenuItem menuPbackGoTo;
        private System.Windows.Forms.MenuItem menuPbackNextChapt;
        private System.Windows.Forms.MenuItem menuPbackPrevChapt;
        private System.Windows.Forms.MenuItem menuPbackSep2;
        private System.Windows.Forms.MenuItem menuPbackFullscreen;
        private System.Windows.Forms.MenuItem menuTopOptions;
        private System.Windows.Forms.MenuItem menuOptionRootMenu;
        private System.Windows.Forms.MenuItem menuOptionTitleMenu;
        private System.Windows.Forms.MenuItem menuOptionSep1;
        private System.Windows.Forms.MenuItem menuOptionVideoAttr;
        private System.Windows.Forms.MenuItem menuSelectedTitle;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuPBnextTitle;
        private System.Windows.Forms.MenuItem menuPBprevTitle;
        internal System.Windows.Forms.MenuItem playertime;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.TextBox DVDPdiscID;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.MenuItem menuItem11;
        private Button scenephoto;
        private Button aspectfromframe;
        private MenuItem menuItem5;
        private Label nexttitle;
        private Label nextchap;
        private Label prevtitle;
        private Label prevchap;
        private MenuItem about;
        private Label label11;
        private SaveFileDialog saveFileDialog1;
        private GroupBox groupBox8;
        private TextBox maintitle;
        private Label label15;
        private TextBox ratingorg;
        private Label label20;
        private TextBox releasedate;
        private Label label18;
        private TextBox mpaarating;
        private Label label17;
        private GroupBox groupBox9;
        private TextBox director;
        private Label label22;
        private TextBox author;
        private Label label21;
        private TextBox genre;
        private Label label24;
        private MenuItem playerSwitch;
        private PictureBox pictureBox1;
        private MenuItem computeRunTime;
        private MenuItem menuItem17;
        private MenuItem checkAll;
        private MenuItem uncheckAll;
        private MenuItem reverseCheck;
        private MenuItem viewLog;
        private TextBox mediaCo;
        private Label label19;
        private GroupBox groupBox10;
        private Label label25;
        private ComboBox combo_collectionType;
        private Label label26;
        private TextBox optionalTag;
        private ColumnHeader columnHeaderPlaylistName;
        private ColumnHeader columnHeaderPlaylistGroup;
        private ColumnHeader columnHeaderPlaylistLength;
        private ColumnHeader columnHeaderFileName;

        private ColumnHeader columnHeaderIndex;
        private ColumnHeader columnHeaderFileLength;
        private ColumnHeader columnHeaderFileEstimatedBytes;
        private ColumnHeader columnHeaderFileMeasuredBytes;
        private ColumnHeader columnHeaderStreamCodec;
        private ColumnHeader columnHeaderStreamLanguage;
        private ColumnHeader columnHeaderBitrate;
        private ColumnHeader columnHeaderDescription;
        internal System.Windows.Forms.ListView listViewPlaylistFiles;
        internal System.Windows.Forms.ListView listViewStreamFiles;
        internal System.Windows.Forms.ListView listViewStreams;
        private ProgressBar progressBar1;
        private CheckBox cb_anaglyph;
        private CheckBox cb_3D;
        private CheckBox cb_2D;
        private Button ocrcastcrew;
        private CheckBox cb_mixed;
        private CheckBox cb_Colorized;
        private CheckBox cb_bw;
        private CheckBox cb_color;
        private Button go_scan2;

        private MenuItem menuItem6;
        private MenuItem currentprofile;
        private DataGridViewComboBoxColumn language;
        private DataGridViewComboBoxColumn country;
        private DataGridViewComboBoxColumn format;
        private DataGridViewComboBoxColumn channels;
        /// <summary>
        /// DVDinfo under DVDprofiler
        /// </summary>
        public static bool PluginMode;

        /// <summary>
        /// InitializeComponent has to run first, since the handlers below attach to controls it
        /// creates and would throw on null controls otherwise.
        /// </summary>
        public DVDInfo()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            Load += new EventHandler(DVDInfo_Load);
            upcean.KeyDown += upcean_KeyDown;
            upcean.Leave += upcean_Leave;
                
            // Starts on the Windows Media Player control with the picture box hidden, which
            // matches whichPlayer.
            axWindowsMediaPlayer1.uiMode = "full";
            this.whichPlayer = "WMP";
            this.axWindowsMediaPlayer1.Visible = true;
            this.pictureBox1.Visible = false;

            this.listViewPlaylistFiles.ColumnClick += this.listViewPlaylistFiles_ColumnClick;
            this.listViewPlaylistFiles.SelectedIndexChanged += this.listViewPlaylistFiles_SelectedIndexChanged;

            // The submenu is rebuilt on every Select of menuItem2, so it reflects newdvdid at the
            // moment the menu opens.
            this.menuItem2.Select += menuItem2_Select;
            
        }

        /// <summary>
        /// Rebuilds the box-set submenu under menuItem5, but only when running as a plugin; outside
        /// plugin mode the submenu is left as it was.
        /// </summary>
        private void menuItem2_Select(object sender, EventArgs e)
        {
            if (PluginMode)

            {
                // Clearing first keeps repeated menu openings from stacking duplicate entries.
                if (menuItem5.MenuItems != null) menuItem5.MenuItems.Clear();
                // Only a box set, meaning a profile with at least one child, gets the parent entry
                // and child entries. Until a profile is known, newdvdid is null and the submenu
                // stays empty.
                if (newdvdid != null && newdvdid.GetBoxSetContentCount() > 0)
                {
                    MenuItem parent = new MenuItem();
                    parent.Index = 0;
                    // The prefix "Parent: " is eight characters, which newitem_Click strips with
                    // Substring(8) to get the bare profile ID back.
                    parent.Text = "Parent: " + newdvdid.GetProfileID();
                    parent.Click -= newitem_Click;
                    parent.Click += newitem_Click;
                    menuItem5.MenuItems.Add(parent);

                    // Each child entry uses " Child: ", a leading space plus "Child:" plus a
                    // space, also eight characters, so the same Substring(8) works for both kinds
                    // of entry.
                    for (int i = 0; i < newdvdid.GetBoxSetContentCount(); i++)
                    {
                        MenuItem it = new MenuItem();
                        it.Index = 0;

                        it.Text = " Child: " + newdvdid.GetBoxSetContentByIndex(i);
                        it.Click -= newitem_Click;
                        it.Click += newitem_Click;
                        menuItem5.MenuItems.Add(it);
                    }
                }            
            }
        }

        /// <summary>
        /// Gets the profile ID from the clicked entry's text, for example " Child: 123456789012"
        /// gives "123456789012", and looks that profile up through the API.
        /// </summary>
        private void newitem_Click(object sender, EventArgs e)
        {
            string id = ((MenuItem)sender).Text.Substring(8);
            DVDProAPI.DVDByProfileID(out IDVDInfo chosen, id, -1, -1);
            // The lookup leaves chosen null when no profile has this ID, and then nothing is shown
            // or swapped.
            if (chosen != null)
            {
                // Proceeds only when the found profile reports an ID; otherwise newdvdid stays
                // untouched.
                if (chosen.GetProfileID() != null)
                {
                    // The current ID is saved before the swap so newdvdid can be set back once
                    // menuItem5_Click has run against the chosen profile.
                    string current = newdvdid.GetProfileID();
                    newdvdid = chosen;
                    menuItem5_Click(sender, e);
                    // The restore is a fresh lookup by ID, so newdvdid afterwards holds whatever
                    // object the API returns for that ID, not the earlier reference.
                    DVDProAPI.DVDByProfileID(out newdvdid, current, -1, -1);
                }
            }
        }
        /// <summary>
        /// Loads genre and other profile data through a profile assigned a fixed dummy ID, then
        /// removes that ID from the collection. The object from CreateDVD is replaced by the out
        /// result of the first lookup. If the first lookup returns a profile, dummyID stays
        /// "IFFFFFFFFFFFFFFFF" and that object is used. Each null result moves on to the next ID in
        /// the chain. If the lookup for "IBBBBBBBBBBBBBBBB" returns a profile, the method returns
        /// early and no genres are read.
        /// </summary>
        public static void DiscoverValues()
        {
            IDVDProfilerAPI prof_api = DVDProAPI;
            IDVDInfo prof_info = null;
            prof_info = prof_api.CreateDVD();
                
            string dummyID = "IFFFFFFFFFFFFFFFF";
            prof_api.DVDByProfileID(out prof_info, dummyID, 0, 0);
            if (prof_info == null)
            {
                dummyID = "IEEEEEEEEEEEEEEEE";
                prof_api.DVDByProfileID(out prof_info, dummyID, 0, 0);
                if (prof_info == null)
                {
                    dummyID = "IDDDDDDDDDDDDDDDD";
                    prof_api.DVDByProfileID(out prof_info, dummyID, 0, 0);
                    if (prof_info == null)
                    {
                        dummyID = "ICCCCCCCCCCCCCCCC";
                        prof_api.DVDByProfileID(out prof_info, dummyID, 0, 0);
                        if (prof_info == null)
                        {
                            dummyID = "IBBBBBBBBBBBBBBBB";
                            prof_api.DVDByProfileID(out prof_info, dummyID, 0, 0);
                            if (prof_info == null)
                            {
                                dummyID = "IAAAAAAAAAAAAAAAA";
                            }
                               
                            else return;
                        }

                    }

                }

            }
            // The ID that the probe chain stopped at is written onto prof_info, and the same ID is
            // passed to RemoveDVDFromCollection at the end.
            prof_info.SetProfileID(dummyID);
            GenreDataSource = new System.Collections.ArrayList();
            GenreDataSource.Clear();
            // Blank first entry, ahead of the sorted genre names, so a list bound to this source
            // offers an empty choice.
            GenreDataSource.Add("");
                
            AllGenres = new SortedList();
            DV.Genres(ref prof_info, ref prof_api, ref AllGenres);
            // Copies the values in key order, after the blank entry.
            GenreDataSource.AddRange(AllGenres.Values);
                

            DVDProfilerData.ReadData(prof_api);

            // Runs after the reads above, which use the profile under dummyID.
            prof_api.RemoveDVDFromCollection(dummyID, false);

        }

        /// <summary>
        /// Validates the ID when focus leaves the box. Accepted forms: 12 or 13 digits
        /// ("012345678905"), "M" plus 1 to 9 digits ("M123"), or "I" plus 16 hex digits
        /// ("I0123456789ABCDEF"). "12345" fails all three and shows the warning.
        /// </summary>
        private void upcean_Leave(object sender, System.EventArgs e)
        {
            Regex R12 = new Regex(@"^([0-9]){12,13}$");
            Regex R9 = new Regex(@"^[M]([0-9]){1,9}$");
            Regex R16 = new Regex(@"^I([a-fA-F0-9]){16}$");
            // The non-short-circuit | tests all three patterns every time; any single match is
            // enough.
            if (R12.IsMatch(upcean.Text) | (R9.IsMatch(upcean.Text)) | (R16.IsMatch(upcean.Text)))
            {
                validUPC = true;
            }
            else
            {
                validUPC = false;
                // Empty text still clears validUPC but raises no warning, so leaving the box blank
                // gives no message.
                if (upcean.Text != "") myMSG("ProfileID must include either:\r\n - 12 or 13 digit UPC/EAN\r\n - \"I\" followed by 16 hex digit discID\r\n - \"M\" followed by up to 9 decimal digits ", "Warning", false);
            }
        }
        /// <summary>
        /// Same three patterns as upcean_Leave, checked only when Return is pressed; other keys
        /// leave validUPC unchanged.
        /// </summary>
        private void upcean_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Regex R12 = new Regex(@"^([0-9]){12,13}$");
                Regex R9 = new Regex(@"^[M]([0-9]){1,9}$");
                Regex R16 = new Regex(@"^I([a-fA-F0-9]){16}$");
                if ((R12.IsMatch(upcean.Text)) | (R9.IsMatch(upcean.Text)) | (R16.IsMatch(upcean.Text)))
                {
                    validUPC = true;
                }
                else
                {
                    validUPC = false;
                    // Warning text differs from the one upcean_Leave shows, though the rule it
                    // reports is the same.
                    if (upcean.Text != "") myMSG("Input is not a valid UPC/EAN, discID or Manual ID", "Warning", false);
                }
            }

        }

        /// <summary>
        /// Collects the names of custom collection categories at indices 4 through 13 inclusive,
        /// ten slots in all.
        /// </summary>
        public static ArrayList GetCategories()
        {
            ArrayList categoryData = new System.Collections.ArrayList();
            for (int i = 4; i <= 13; i++)
            {
                DVDProAPI.GetCustomCollectionCategoryInfo(i, out string categoryName, out bool includeInOwned, out bool trackCollectionNumbers, out bool trackPurchaseInfo);
                // Slots with a null name are skipped, so the list can hold fewer than ten names
                // and positions do not map back to indices; the three flags are read but
                // discarded.
                if (categoryName != null) categoryData.Add(categoryName);
            }
            return categoryData;
        }
    }
}
