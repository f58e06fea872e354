// Designer part of the DVDInfo window: creates, lays out and wires its controls and menus.
namespace DVDInfo
{
    public partial class DVDInfo : System.Windows.Forms.Form
    {
        // The player control and the two size columns of the playlist list are declared here; every
        // other control field is declared in DVDInfo.cs.
        internal AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private System.Windows.Forms.ColumnHeader columnHeaderPlaylistSize;
        private System.Windows.Forms.ColumnHeader columnHeaderPlaylistAngleSize;

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates every control. The audio grid's lists, combo_aspect (full screen at index 0,
        /// widescreen at 1) and combolocality (index = locality ID) are read by the scan and
        /// profile code, so their contents and order matter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.menuTopFile = new System.Windows.Forms.MenuItem();
            this.menuFileCloseDVD = new System.Windows.Forms.MenuItem();
            this.menuFileSep1 = new System.Windows.Forms.MenuItem();
            this.menuFileExit = new System.Windows.Forms.MenuItem();
            this.menuTopPlayback = new System.Windows.Forms.MenuItem();
            this.menuPbackPlay = new System.Windows.Forms.MenuItem();
            this.menuPbackPause = new System.Windows.Forms.MenuItem();
            this.menuPbackStop = new System.Windows.Forms.MenuItem();
            this.menuPbackStepFw = new System.Windows.Forms.MenuItem();
            this.menuPbackSep1 = new System.Windows.Forms.MenuItem();
            this.menuPbackGoTo = new System.Windows.Forms.MenuItem();
            this.menuPbackNextChapt = new System.Windows.Forms.MenuItem();
            this.menuPbackPrevChapt = new System.Windows.Forms.MenuItem();
            this.menuPBnextTitle = new System.Windows.Forms.MenuItem();
            this.menuPBprevTitle = new System.Windows.Forms.MenuItem();
            this.menuSelectedTitle = new System.Windows.Forms.MenuItem();
            this.menuPbackSep2 = new System.Windows.Forms.MenuItem();
            this.menuPbackFullscreen = new System.Windows.Forms.MenuItem();
            this.menuTopOptions = new System.Windows.Forms.MenuItem();
            this.menuOptionRootMenu = new System.Windows.Forms.MenuItem();
            this.menuOptionTitleMenu = new System.Windows.Forms.MenuItem();
            this.menuOptionSep1 = new System.Windows.Forms.MenuItem();
            this.menuOptionVideoAttr = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.playerSwitch = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.computeRunTime = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.checkAll = new System.Windows.Forms.MenuItem();
            this.uncheckAll = new System.Windows.Forms.MenuItem();
            this.reverseCheck = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.viewLog = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.about = new System.Windows.Forms.MenuItem();
            this.playertime = new System.Windows.Forms.MenuItem();
            this.currentprofile = new System.Windows.Forms.MenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.goScan = new System.Windows.Forms.Button();
            this.go_scan2 = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.listViewPlaylistFiles = new System.Windows.Forms.ListView();
            this.columnHeaderPlaylistName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPlaylistGroup = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPlaylistLength = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPlaylistSize = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPlaylistAngleSize = new System.Windows.Forms.ColumnHeader();
            this.listViewStreamFiles = new System.Windows.Forms.ListView();
            this.columnHeaderFileName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderIndex = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFileLength = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFileEstimatedBytes = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFileMeasuredBytes = new System.Windows.Forms.ColumnHeader();
            this.listViewStreams = new System.Windows.Forms.ListView();
            this.columnHeaderStreamCodec = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStreamLanguage = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBitrate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.ft_scenecaccess = new System.Windows.Forms.CheckBox();
            this.ft_commentary = new System.Windows.Forms.CheckBox();
            this.ft_trailers = new System.Windows.Forms.CheckBox();
            this.ft_gallery = new System.Windows.Forms.CheckBox();
            this.ft_deleted = new System.Windows.Forms.CheckBox();
            this.ft_featurettes = new System.Windows.Forms.CheckBox();
            this.ft_prodnotesbios = new System.Windows.Forms.CheckBox();
            this.ft_games = new System.Windows.Forms.CheckBox();
            this.ft_dvdromcontent = new System.Windows.Forms.CheckBox();
            this.ft_multiangle = new System.Windows.Forms.CheckBox();
            this.ft_musicvideos = new System.Windows.Forms.CheckBox();
            this.ft_closedcaptioned = new System.Windows.Forms.CheckBox();
            this.ft_THX = new System.Windows.Forms.CheckBox();
            this.ft_interviews = new System.Windows.Forms.CheckBox();
            this.ft_storyboard = new System.Windows.Forms.CheckBox();
            this.ft_outtakes = new System.Windows.Forms.CheckBox();
            this.ft_pictureinpicture = new System.Windows.Forms.CheckBox();
            this.ft_bdlive = new System.Windows.Forms.CheckBox();
            this.ft_bonus = new System.Windows.Forms.CheckBox();
            this.ft_digitalcopy = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.prevtitle = new System.Windows.Forms.Label();
            this.prevchap = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.nextchap = new System.Windows.Forms.Label();
            this.nexttitle = new System.Windows.Forms.Label();
            this.scenephoto = new System.Windows.Forms.Button();
            this.aspectfromframe = new System.Windows.Forms.Button();
            this.ocrcastcrew = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.audio = new System.Windows.Forms.DataGridView();
            this.country = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.format = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.channels = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.subtitles = new System.Windows.Forms.DataGridView();
            this.language = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.otherfeatures = new System.Windows.Forms.RichTextBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.upcean = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.combolocality = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.combo_collectionType = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.optionalTag = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.combo_mediatype = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.combo_layers = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.combo_side = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.runningtime = new System.Windows.Forms.MaskedTextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.disclabel = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.DVDPdiscID = new System.Windows.Forms.TextBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.maintitle = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.mpaarating = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.ratingorg = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.releasedate = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.director = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.author = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.genre = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.mediaCo = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cb_ntsc = new System.Windows.Forms.CheckBox();
            this.cb_pal = new System.Windows.Forms.CheckBox();
            this.cb_2D = new System.Windows.Forms.CheckBox();
            this.cb_fullscreen = new System.Windows.Forms.CheckBox();
            this.cb_widescreen = new System.Windows.Forms.CheckBox();
            this.cb_3D = new System.Windows.Forms.CheckBox();
            this.cb_16x9 = new System.Windows.Forms.CheckBox();
            this.cb_panscan = new System.Windows.Forms.CheckBox();
            this.cb_anaglyph = new System.Windows.Forms.CheckBox();
            this.cb_color = new System.Windows.Forms.CheckBox();
            this.cb_Colorized = new System.Windows.Forms.CheckBox();
            this.cb_mixed = new System.Windows.Forms.CheckBox();
            this.cb_bw = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.combo_aspect = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cb_regions_1 = new System.Windows.Forms.CheckBox();
            this.cb_regions_2 = new System.Windows.Forms.CheckBox();
            this.cb_regions_3 = new System.Windows.Forms.CheckBox();
            this.cb_regions_4 = new System.Windows.Forms.CheckBox();
            this.cb_regions_5 = new System.Windows.Forms.CheckBox();
            this.cb_regions_6 = new System.Windows.Forms.CheckBox();
            this.cb_regions_7 = new System.Windows.Forms.CheckBox();
            this.cb_regions_8 = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cb_region_A = new System.Windows.Forms.CheckBox();
            this.cb_region_B = new System.Windows.Forms.CheckBox();
            this.cb_region_C = new System.Windows.Forms.CheckBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.audio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subtitles)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            //
            // mainMenu
            //
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuTopFile,
            this.menuTopPlayback,
            this.menuTopOptions,
            this.menuItem2,
            this.menuItem7,
            this.menuItem6,
            this.playertime,
            this.currentprofile});
            //
            // menuTopFile
            //
            this.menuTopFile.Index = 0;
            this.menuTopFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFileCloseDVD,
            this.menuFileSep1,
            this.menuFileExit});
            this.menuTopFile.Text = "&File";
            //
            // menuFileCloseDVD
            //
            // Shown only with the .NET player, as playerSwitch_Click does; Windows Media Player
            // starts.
            this.menuFileCloseDVD.Index = 0;
            this.menuFileCloseDVD.Text = "&Close DVD";
            this.menuFileCloseDVD.Visible = false;
            this.menuFileCloseDVD.Click += new System.EventHandler(this.menuFileCloseDVD_Click);
            //
            // menuFileSep1
            //
            this.menuFileSep1.Index = 1;
            this.menuFileSep1.Text = "-";
            //
            // menuFileExit
            //
            this.menuFileExit.Index = 2;
            this.menuFileExit.Text = "E&xit";
            this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
            //
            // menuTopPlayback
            //
            this.menuTopPlayback.Index = 1;
            this.menuTopPlayback.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuPbackPlay,
            this.menuPbackPause,
            this.menuPbackStop,
            this.menuPbackStepFw,
            this.menuPbackSep1,
            this.menuPbackGoTo,
            this.menuPbackSep2,
            this.menuPbackFullscreen});
            this.menuTopPlayback.Text = "&Playback";
            //
            // menuPbackPlay
            //
            this.menuPbackPlay.Index = 0;
            this.menuPbackPlay.Text = "&Play";
            this.menuPbackPlay.Click += new System.EventHandler(this.menuPbackPlay_Click);
            //
            // menuPbackPause
            //
            this.menuPbackPause.Index = 1;
            this.menuPbackPause.Text = "P&ause";
            this.menuPbackPause.Click += new System.EventHandler(this.menuPbackPause_Click);
            //
            // menuPbackStop
            //
            this.menuPbackStop.Index = 2;
            this.menuPbackStop.Text = "&Stop";
            this.menuPbackStop.Click += new System.EventHandler(this.menuPbackStop_Click);
            //
            // menuPbackStepFw
            //
            this.menuPbackStepFw.Index = 3;
            this.menuPbackStepFw.Text = "Step &Forward";
            this.menuPbackStepFw.Click += new System.EventHandler(this.menuPbackStepFw_Click);
            //
            // menuPbackSep1
            //
            this.menuPbackSep1.Index = 4;
            this.menuPbackSep1.Text = "-";
            //
            // menuPbackGoTo
            //
            this.menuPbackGoTo.Index = 5;
            this.menuPbackGoTo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuPbackNextChapt,
            this.menuPbackPrevChapt,
            this.menuPBnextTitle,
            this.menuPBprevTitle,
            this.menuSelectedTitle});
            this.menuPbackGoTo.Text = "&Go To";
            //
            // menuPbackNextChapt
            //
            this.menuPbackNextChapt.Index = 0;
            this.menuPbackNextChapt.Text = "&Next Chapter";
            this.menuPbackNextChapt.Click += new System.EventHandler(this.menuPbackNextChapt_Click);
            //
            // menuPbackPrevChapt
            //
            this.menuPbackPrevChapt.Index = 1;
            this.menuPbackPrevChapt.Text = "&Previous Chapter";
            this.menuPbackPrevChapt.Click += new System.EventHandler(this.menuPbackPrevChapt_Click);
            //
            // menuPBnextTitle
            //
            this.menuPBnextTitle.Index = 2;
            this.menuPBnextTitle.Text = "Next &Title";
            this.menuPBnextTitle.Click += new System.EventHandler(this.menuPBnextTitle_Click);
            //
            // menuPBprevTitle
            //
            this.menuPBprevTitle.Index = 3;
            this.menuPBprevTitle.Text = "Previous T&itle";
            this.menuPBprevTitle.Click += new System.EventHandler(this.menuPBprevTitle_Click);
            //
            // menuSelectedTitle
            //
            this.menuSelectedTitle.Index = 4;
            this.menuSelectedTitle.Text = "&Selected Title";
            this.menuSelectedTitle.Visible = false;
            this.menuSelectedTitle.Click += new System.EventHandler(this.menuSelectedTitle_Click);
            //
            // menuPbackSep2
            //
            this.menuPbackSep2.Index = 6;
            this.menuPbackSep2.Text = "-";
            //
            // menuPbackFullscreen
            //
            this.menuPbackFullscreen.Index = 7;
            this.menuPbackFullscreen.Text = "F&ullscreen";
            this.menuPbackFullscreen.Visible = false;
            this.menuPbackFullscreen.Click += new System.EventHandler(this.menuPbackFullscreen_Click);
            //
            // menuTopOptions
            //
            this.menuTopOptions.Index = 2;
            this.menuTopOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuOptionRootMenu,
            this.menuOptionTitleMenu,
            this.menuOptionSep1,
            this.menuOptionVideoAttr,
            this.menuItem1,
            this.playerSwitch});
            this.menuTopOptions.Text = "&Options";
            //
            // menuOptionRootMenu
            //
            this.menuOptionRootMenu.Index = 0;
            this.menuOptionRootMenu.Text = "&Root Menu";
            this.menuOptionRootMenu.Click += new System.EventHandler(this.menuOptionRootMenu_Click);
            //
            // menuOptionTitleMenu
            //
            this.menuOptionTitleMenu.Index = 1;
            this.menuOptionTitleMenu.Text = "&Title Menu";
            this.menuOptionTitleMenu.Click += new System.EventHandler(this.menuOptionTitleMenu_Click);
            //
            // menuOptionSep1
            //
            this.menuOptionSep1.Index = 2;
            this.menuOptionSep1.Text = "-";
            //
            // menuOptionVideoAttr
            //
            this.menuOptionVideoAttr.Index = 3;
            this.menuOptionVideoAttr.Text = "&Video Attributes";
            this.menuOptionVideoAttr.Click += new System.EventHandler(this.menuOptionVideoAttr_Click);
            //
            // menuItem1
            //
            this.menuItem1.Index = 4;
            this.menuItem1.Text = "-";
            //
            // playerSwitch
            //
            // Text names the player to switch to, Tag the player in use (see playerSwitch_Click).
            this.playerSwitch.Index = 5;
            this.playerSwitch.Tag = "WMP";
            this.playerSwitch.Text = "Switch To .NET Player";
            this.playerSwitch.Click += new System.EventHandler(this.playerSwitch_Click);
            //
            // menuItem2
            //
            // Its Select handler (DVDInfo.cs) fills menuItem5 with the box set's entries.
            this.menuItem2.Index = 3;
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem11,
            this.menuItem10,
            this.menuItem3,
            this.menuItem4,
            this.menuItem5});
            this.menuItem2.Text = "P&rofile";
            //
            // menuItem11
            //
            this.menuItem11.Index = 0;
            this.menuItem11.Text = "E&xport Profile XML...";
            this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
            //
            // menuItem10
            //
            this.menuItem10.Index = 1;
            this.menuItem10.Text = "-";
            //
            // menuItem3
            //
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "&Create New Profile";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            //
            // menuItem4
            //
            this.menuItem4.Index = 3;
            this.menuItem4.Text = "&Update Existing Profile";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            //
            // menuItem5
            //
            this.menuItem5.Index = 4;
            this.menuItem5.Text = "&Edit Profile";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            //
            // menuItem7
            //
            this.menuItem7.Index = 4;
            this.menuItem7.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.computeRunTime,
            this.menuItem17,
            this.viewLog});
            this.menuItem7.Text = "&Tools";
            //
            // computeRunTime
            //
            this.computeRunTime.Index = 0;
            this.computeRunTime.Text = "Compute &Running Time";
            this.computeRunTime.Click += new System.EventHandler(this.computeRunTime_Click);
            //
            // menuItem17
            //
            this.menuItem17.Index = 1;
            this.menuItem17.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.checkAll,
            this.uncheckAll,
            this.reverseCheck,
            this.menuItem8});
            this.menuItem17.Text = "&Titles";
            //
            // checkAll
            //
            this.checkAll.Index = 0;
            this.checkAll.Text = "Check &All";
            this.checkAll.Click += new System.EventHandler(this.checkAll_Click);
            //
            // uncheckAll
            //
            this.uncheckAll.Index = 1;
            this.uncheckAll.Text = "&Uncheck All";
            this.uncheckAll.Click += new System.EventHandler(this.uncheckAll_Click);
            //
            // reverseCheck
            //
            this.reverseCheck.Index = 2;
            this.reverseCheck.Text = "&Reverse Checks";
            this.reverseCheck.Click += new System.EventHandler(this.reverseCheck_Click);
            //
            // menuItem8
            //
            this.menuItem8.Index = 3;
            this.menuItem8.Text = "&Compute Running Time of Checked Titles";
            this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
            //
            // viewLog
            //
            this.viewLog.Index = 2;
            this.viewLog.Text = "View Error &Log";
            this.viewLog.Click += new System.EventHandler(this.viewLog_Click);
            //
            // menuItem6
            //
            this.menuItem6.Index = 5;
            this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.about});
            this.menuItem6.Text = "&Help";
            //
            // about
            //
            this.about.Index = 0;
            this.about.Text = "&About";
            this.about.Click += new System.EventHandler(this.about_Click);
            //
            // playertime
            //
            // Status caption: the player's title, chapter and time, or the rubber band's aspect
            // ratio.
            this.playertime.Index = 6;
            this.playertime.Text = "";
            //
            // currentprofile
            //
            // Status caption: the profile ID typed in upcean (upcean_TextChanged).
            this.currentprofile.Index = 7;
            this.currentprofile.Text = "";
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Controls.Add(this.goScan);
            this.groupBox1.Controls.Add(this.go_scan2);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Controls.Add(this.richTextBox1);
            this.groupBox1.Location = new System.Drawing.Point(8, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(364, 156);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Disc";
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(8, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Drive:";
            //
            // comboBox1
            //
            // The optical drives; DVDInfo_Load and comboBox1_DropDown fill it.
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(50, 19);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(150, 21);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.DropDown += new System.EventHandler(this.comboBox1_DropDown);
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            //
            // goScan
            //
            this.goScan.Location = new System.Drawing.Point(206, 17);
            this.goScan.Name = "goScan";
            this.goScan.Size = new System.Drawing.Size(72, 24);
            this.goScan.TabIndex = 2;
            this.goScan.Text = "Go Scan";
            this.goScan.UseVisualStyleBackColor = true;
            this.goScan.Click += new System.EventHandler(this.goScan_Click);
            //
            // go_scan2
            //
            this.go_scan2.Location = new System.Drawing.Point(284, 17);
            this.go_scan2.Name = "go_scan2";
            this.go_scan2.Size = new System.Drawing.Size(72, 24);
            this.go_scan2.TabIndex = 3;
            this.go_scan2.Text = "Full Scan";
            this.go_scan2.UseVisualStyleBackColor = true;
            this.go_scan2.Click += new System.EventHandler(this.go_scan2_Click);
            //
            // progressBar1
            //
            this.progressBar1.Location = new System.Drawing.Point(8, 46);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(348, 14);
            this.progressBar1.TabIndex = 4;
            //
            // richTextBox1
            //
            // The scan's disc summary.
            this.richTextBox1.Location = new System.Drawing.Point(8, 64);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(348, 84);
            this.richTextBox1.TabIndex = 5;
            this.richTextBox1.Text = "";
            //
            // label3
            //
            this.label3.Location = new System.Drawing.Point(8, 166);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(180, 16);
            this.label3.TabIndex = 1;
            this.label3.Text = "Titles (check those to count):";
            //
            // button2
            //
            this.button2.Location = new System.Drawing.Point(198, 162);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(84, 24);
            this.button2.TabIndex = 2;
            this.button2.Text = "Expand All";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            //
            // button3
            //
            this.button3.Location = new System.Drawing.Point(286, 162);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(86, 24);
            this.button3.TabIndex = 3;
            this.button3.Text = "Collapse All";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            //
            // treeView1
            //
            // A DVD's titles, one checkable node per title; the running time counts the checked ones.
            this.treeView1.CheckBoxes = true;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(8, 190);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(364, 300);
            this.treeView1.TabIndex = 4;
            //
            // listViewPlaylistFiles
            //
            // A Blu-ray's playlists, over the tree's place; the scan shows the three lists instead
            // of the tree. Column order is the order of the scan's sub-items.
            this.listViewPlaylistFiles.CheckBoxes = true;
            this.listViewPlaylistFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderPlaylistName,
            this.columnHeaderPlaylistGroup,
            this.columnHeaderPlaylistLength,
            this.columnHeaderPlaylistSize,
            this.columnHeaderPlaylistAngleSize});
            this.listViewPlaylistFiles.FullRowSelect = true;
            this.listViewPlaylistFiles.HideSelection = false;
            this.listViewPlaylistFiles.Location = new System.Drawing.Point(8, 190);
            this.listViewPlaylistFiles.MultiSelect = false;
            this.listViewPlaylistFiles.Name = "listViewPlaylistFiles";
            this.listViewPlaylistFiles.Size = new System.Drawing.Size(364, 120);
            this.listViewPlaylistFiles.TabIndex = 5;
            this.listViewPlaylistFiles.UseCompatibleStateImageBehavior = false;
            this.listViewPlaylistFiles.View = System.Windows.Forms.View.Details;
            this.listViewPlaylistFiles.Visible = false;
            //
            // columnHeaderPlaylistName
            //
            this.columnHeaderPlaylistName.Text = "Playlist";
            this.columnHeaderPlaylistName.Width = 200;
            //
            // columnHeaderPlaylistGroup
            //
            this.columnHeaderPlaylistGroup.Text = "Group";
            this.columnHeaderPlaylistGroup.Width = 0;
            //
            // columnHeaderPlaylistLength
            //
            this.columnHeaderPlaylistLength.Text = "Length";
            this.columnHeaderPlaylistLength.Width = 120;
            //
            // columnHeaderPlaylistSize
            //
            this.columnHeaderPlaylistSize.Text = "Size";
            this.columnHeaderPlaylistSize.Width = 0;
            //
            // columnHeaderPlaylistAngleSize
            //
            this.columnHeaderPlaylistAngleSize.Text = "Angle Size";
            this.columnHeaderPlaylistAngleSize.Width = 0;
            //
            // listViewStreamFiles
            //
            this.listViewStreamFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFileName,
            this.columnHeaderIndex,
            this.columnHeaderFileLength,
            this.columnHeaderFileEstimatedBytes,
            this.columnHeaderFileMeasuredBytes});
            this.listViewStreamFiles.FullRowSelect = true;
            this.listViewStreamFiles.HideSelection = false;
            this.listViewStreamFiles.Location = new System.Drawing.Point(8, 312);
            this.listViewStreamFiles.MultiSelect = false;
            this.listViewStreamFiles.Name = "listViewStreamFiles";
            this.listViewStreamFiles.Size = new System.Drawing.Size(364, 88);
            this.listViewStreamFiles.TabIndex = 6;
            this.listViewStreamFiles.UseCompatibleStateImageBehavior = false;
            this.listViewStreamFiles.View = System.Windows.Forms.View.Details;
            this.listViewStreamFiles.Visible = false;
            //
            // columnHeaderFileName
            //
            this.columnHeaderFileName.Text = "Stream File";
            this.columnHeaderFileName.Width = 84;
            //
            // columnHeaderIndex
            //
            this.columnHeaderIndex.Text = "Index";
            this.columnHeaderIndex.Width = 29;
            //
            // columnHeaderFileLength
            //
            this.columnHeaderFileLength.Text = "Length";
            this.columnHeaderFileLength.Width = 84;
            //
            // columnHeaderFileEstimatedBytes
            //
            this.columnHeaderFileEstimatedBytes.Text = "Size";
            this.columnHeaderFileEstimatedBytes.Width = 84;
            //
            // columnHeaderFileMeasuredBytes
            //
            this.columnHeaderFileMeasuredBytes.Text = "Measured Bytes";
            this.columnHeaderFileMeasuredBytes.Width = 84;
            //
            // listViewStreams
            //
            this.listViewStreams.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderStreamCodec,
            this.columnHeaderStreamLanguage,
            this.columnHeaderBitrate,
            this.columnHeaderDescription});
            this.listViewStreams.FullRowSelect = true;
            this.listViewStreams.HideSelection = false;
            this.listViewStreams.Location = new System.Drawing.Point(8, 402);
            this.listViewStreams.MultiSelect = false;
            this.listViewStreams.Name = "listViewStreams";
            this.listViewStreams.Size = new System.Drawing.Size(364, 88);
            this.listViewStreams.TabIndex = 7;
            this.listViewStreams.UseCompatibleStateImageBehavior = false;
            this.listViewStreams.View = System.Windows.Forms.View.Details;
            this.listViewStreams.Visible = false;
            //
            // columnHeaderStreamCodec
            //
            this.columnHeaderStreamCodec.Text = "Codec";
            this.columnHeaderStreamCodec.Width = 110;
            //
            // columnHeaderStreamLanguage
            //
            this.columnHeaderStreamLanguage.Text = "Language";
            this.columnHeaderStreamLanguage.Width = 70;
            //
            // columnHeaderBitrate
            //
            this.columnHeaderBitrate.Text = "Bit Rate";
            this.columnHeaderBitrate.Width = 0;
            //
            // columnHeaderDescription
            //
            this.columnHeaderDescription.Text = "Description";
            this.columnHeaderDescription.Width = 160;
            //
            // groupBox6
            //
            this.groupBox6.Controls.Add(this.ft_scenecaccess);
            this.groupBox6.Controls.Add(this.ft_commentary);
            this.groupBox6.Controls.Add(this.ft_trailers);
            this.groupBox6.Controls.Add(this.ft_gallery);
            this.groupBox6.Controls.Add(this.ft_deleted);
            this.groupBox6.Controls.Add(this.ft_featurettes);
            this.groupBox6.Controls.Add(this.ft_prodnotesbios);
            this.groupBox6.Controls.Add(this.ft_games);
            this.groupBox6.Controls.Add(this.ft_dvdromcontent);
            this.groupBox6.Controls.Add(this.ft_multiangle);
            this.groupBox6.Controls.Add(this.ft_musicvideos);
            this.groupBox6.Controls.Add(this.ft_closedcaptioned);
            this.groupBox6.Controls.Add(this.ft_THX);
            this.groupBox6.Controls.Add(this.ft_interviews);
            this.groupBox6.Controls.Add(this.ft_storyboard);
            this.groupBox6.Controls.Add(this.ft_outtakes);
            this.groupBox6.Controls.Add(this.ft_pictureinpicture);
            this.groupBox6.Controls.Add(this.ft_bdlive);
            this.groupBox6.Controls.Add(this.ft_bonus);
            this.groupBox6.Controls.Add(this.ft_digitalcopy);
            this.groupBox6.Location = new System.Drawing.Point(8, 494);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(364, 226);
            this.groupBox6.TabIndex = 8;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Features";
            //
            // ft_scenecaccess
            //
            this.ft_scenecaccess.Location = new System.Drawing.Point(8, 18);
            this.ft_scenecaccess.Name = "ft_scenecaccess";
            this.ft_scenecaccess.Size = new System.Drawing.Size(172, 20);
            this.ft_scenecaccess.TabIndex = 0;
            this.ft_scenecaccess.Text = "Scene Access";
            this.ft_scenecaccess.UseVisualStyleBackColor = true;
            //
            // ft_commentary
            //
            this.ft_commentary.Location = new System.Drawing.Point(8, 38);
            this.ft_commentary.Name = "ft_commentary";
            this.ft_commentary.Size = new System.Drawing.Size(172, 20);
            this.ft_commentary.TabIndex = 1;
            this.ft_commentary.Text = "Commentary";
            this.ft_commentary.UseVisualStyleBackColor = true;
            //
            // ft_trailers
            //
            this.ft_trailers.Location = new System.Drawing.Point(8, 58);
            this.ft_trailers.Name = "ft_trailers";
            this.ft_trailers.Size = new System.Drawing.Size(172, 20);
            this.ft_trailers.TabIndex = 2;
            this.ft_trailers.Text = "Trailer";
            this.ft_trailers.UseVisualStyleBackColor = true;
            //
            // ft_gallery
            //
            this.ft_gallery.Location = new System.Drawing.Point(8, 78);
            this.ft_gallery.Name = "ft_gallery";
            this.ft_gallery.Size = new System.Drawing.Size(172, 20);
            this.ft_gallery.TabIndex = 3;
            this.ft_gallery.Text = "Photo Gallery";
            this.ft_gallery.UseVisualStyleBackColor = true;
            //
            // ft_deleted
            //
            this.ft_deleted.Location = new System.Drawing.Point(8, 98);
            this.ft_deleted.Name = "ft_deleted";
            this.ft_deleted.Size = new System.Drawing.Size(172, 20);
            this.ft_deleted.TabIndex = 4;
            this.ft_deleted.Text = "Deleted Scenes";
            this.ft_deleted.UseVisualStyleBackColor = true;
            //
            // ft_featurettes
            //
            this.ft_featurettes.Location = new System.Drawing.Point(8, 118);
            this.ft_featurettes.Name = "ft_featurettes";
            this.ft_featurettes.Size = new System.Drawing.Size(172, 20);
            this.ft_featurettes.TabIndex = 5;
            this.ft_featurettes.Text = "Featurettes";
            this.ft_featurettes.UseVisualStyleBackColor = true;
            //
            // ft_prodnotesbios
            //
            this.ft_prodnotesbios.Location = new System.Drawing.Point(8, 138);
            this.ft_prodnotesbios.Name = "ft_prodnotesbios";
            this.ft_prodnotesbios.Size = new System.Drawing.Size(172, 20);
            this.ft_prodnotesbios.TabIndex = 6;
            this.ft_prodnotesbios.Text = "Production Notes/Bios";
            this.ft_prodnotesbios.UseVisualStyleBackColor = true;
            //
            // ft_games
            //
            this.ft_games.Location = new System.Drawing.Point(8, 158);
            this.ft_games.Name = "ft_games";
            this.ft_games.Size = new System.Drawing.Size(172, 20);
            this.ft_games.TabIndex = 7;
            this.ft_games.Text = "Interactive Games";
            this.ft_games.UseVisualStyleBackColor = true;
            //
            // ft_dvdromcontent
            //
            this.ft_dvdromcontent.Location = new System.Drawing.Point(8, 178);
            this.ft_dvdromcontent.Name = "ft_dvdromcontent";
            this.ft_dvdromcontent.Size = new System.Drawing.Size(172, 20);
            this.ft_dvdromcontent.TabIndex = 8;
            this.ft_dvdromcontent.Text = "DVD-ROM Content";
            this.ft_dvdromcontent.UseVisualStyleBackColor = true;
            //
            // ft_multiangle
            //
            this.ft_multiangle.Location = new System.Drawing.Point(8, 198);
            this.ft_multiangle.Name = "ft_multiangle";
            this.ft_multiangle.Size = new System.Drawing.Size(172, 20);
            this.ft_multiangle.TabIndex = 9;
            this.ft_multiangle.Text = "Multi-Angle";
            this.ft_multiangle.UseVisualStyleBackColor = true;
            //
            // ft_musicvideos
            //
            this.ft_musicvideos.Location = new System.Drawing.Point(186, 18);
            this.ft_musicvideos.Name = "ft_musicvideos";
            this.ft_musicvideos.Size = new System.Drawing.Size(172, 20);
            this.ft_musicvideos.TabIndex = 10;
            this.ft_musicvideos.Text = "Music Videos";
            this.ft_musicvideos.UseVisualStyleBackColor = true;
            //
            // ft_closedcaptioned
            //
            this.ft_closedcaptioned.Location = new System.Drawing.Point(186, 38);
            this.ft_closedcaptioned.Name = "ft_closedcaptioned";
            this.ft_closedcaptioned.Size = new System.Drawing.Size(172, 20);
            this.ft_closedcaptioned.TabIndex = 11;
            this.ft_closedcaptioned.Text = "Closed Captioned";
            this.ft_closedcaptioned.UseVisualStyleBackColor = true;
            //
            // ft_THX
            //
            this.ft_THX.Location = new System.Drawing.Point(186, 58);
            this.ft_THX.Name = "ft_THX";
            this.ft_THX.Size = new System.Drawing.Size(172, 20);
            this.ft_THX.TabIndex = 12;
            this.ft_THX.Text = "THX Certified";
            this.ft_THX.UseVisualStyleBackColor = true;
            //
            // ft_interviews
            //
            this.ft_interviews.Location = new System.Drawing.Point(186, 78);
            this.ft_interviews.Name = "ft_interviews";
            this.ft_interviews.Size = new System.Drawing.Size(172, 20);
            this.ft_interviews.TabIndex = 13;
            this.ft_interviews.Text = "Interviews";
            this.ft_interviews.UseVisualStyleBackColor = true;
            //
            // ft_storyboard
            //
            this.ft_storyboard.Location = new System.Drawing.Point(186, 98);
            this.ft_storyboard.Name = "ft_storyboard";
            this.ft_storyboard.Size = new System.Drawing.Size(172, 20);
            this.ft_storyboard.TabIndex = 14;
            this.ft_storyboard.Text = "Storyboard Comparisons";
            this.ft_storyboard.UseVisualStyleBackColor = true;
            //
            // ft_outtakes
            //
            this.ft_outtakes.Location = new System.Drawing.Point(186, 118);
            this.ft_outtakes.Name = "ft_outtakes";
            this.ft_outtakes.Size = new System.Drawing.Size(172, 20);
            this.ft_outtakes.TabIndex = 15;
            this.ft_outtakes.Text = "Outtakes/Bloopers";
            this.ft_outtakes.UseVisualStyleBackColor = true;
            //
            // ft_pictureinpicture
            //
            this.ft_pictureinpicture.Location = new System.Drawing.Point(186, 138);
            this.ft_pictureinpicture.Name = "ft_pictureinpicture";
            this.ft_pictureinpicture.Size = new System.Drawing.Size(172, 20);
            this.ft_pictureinpicture.TabIndex = 16;
            this.ft_pictureinpicture.Text = "Picture-in-Picture";
            this.ft_pictureinpicture.UseVisualStyleBackColor = true;
            //
            // ft_bdlive
            //
            this.ft_bdlive.Location = new System.Drawing.Point(186, 158);
            this.ft_bdlive.Name = "ft_bdlive";
            this.ft_bdlive.Size = new System.Drawing.Size(172, 20);
            this.ft_bdlive.TabIndex = 17;
            this.ft_bdlive.Text = "BD-Live";
            this.ft_bdlive.UseVisualStyleBackColor = true;
            //
            // ft_bonus
            //
            this.ft_bonus.Location = new System.Drawing.Point(186, 178);
            this.ft_bonus.Name = "ft_bonus";
            this.ft_bonus.Size = new System.Drawing.Size(172, 20);
            this.ft_bonus.TabIndex = 18;
            this.ft_bonus.Text = "Bonus Trailers";
            this.ft_bonus.UseVisualStyleBackColor = true;
            //
            // ft_digitalcopy
            //
            this.ft_digitalcopy.Location = new System.Drawing.Point(186, 198);
            this.ft_digitalcopy.Name = "ft_digitalcopy";
            this.ft_digitalcopy.Size = new System.Drawing.Size(172, 20);
            this.ft_digitalcopy.TabIndex = 19;
            this.ft_digitalcopy.Text = "Digital Copy";
            this.ft_digitalcopy.UseVisualStyleBackColor = true;
            //
            // groupBox2
            //
            this.groupBox2.Controls.Add(this.groupBox8);
            this.groupBox2.Controls.Add(this.prevtitle);
            this.groupBox2.Controls.Add(this.prevchap);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.nextchap);
            this.groupBox2.Controls.Add(this.nexttitle);
            this.groupBox2.Controls.Add(this.scenephoto);
            this.groupBox2.Controls.Add(this.aspectfromframe);
            this.groupBox2.Controls.Add(this.ocrcastcrew);
            this.groupBox2.Location = new System.Drawing.Point(380, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(360, 332);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Player";
            //
            // groupBox8
            //
            // The video area. The rubber band and the .NET player's video window add up the
            // locations of groupBox2, groupBox8 and the player, so both players stay in here.
            this.groupBox8.Controls.Add(this.pictureBox1);
            this.groupBox8.Controls.Add(this.axWindowsMediaPlayer1);
            this.groupBox8.Location = new System.Drawing.Point(6, 16);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(348, 246);
            this.groupBox8.TabIndex = 0;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Video";
            //
            // pictureBox1
            //
            // The .NET player's video area; the constructor hides it, as Windows Media Player starts.
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Location = new System.Drawing.Point(6, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(336, 220);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            //
            // axWindowsMediaPlayer1
            //
            // Its mouse and key events are wired by DVDInfo_Load and scenephoto_Click.
            this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(6, 18);
            this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
            this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(336, 220);
            this.axWindowsMediaPlayer1.TabIndex = 1;
            this.axWindowsMediaPlayer1.PositionChange += new AxWMPLib._WMPOCXEvents_PositionChangeEventHandler(this.axWindowsMediaPlayer1_PositionChange);
            //
            // prevtitle
            //
            // The four navigation labels serve the .NET player only and are hidden with Windows
            // Media Player, as playerSwitch_Click does.
            this.prevtitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.prevtitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.prevtitle.Location = new System.Drawing.Point(6, 268);
            this.prevtitle.Name = "prevtitle";
            this.prevtitle.Size = new System.Drawing.Size(36, 22);
            this.prevtitle.TabIndex = 1;
            this.prevtitle.Text = "|<<";
            this.prevtitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.prevtitle.Visible = false;
            this.prevtitle.Click += new System.EventHandler(this.prevtitle_Click);
            //
            // prevchap
            //
            this.prevchap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.prevchap.Cursor = System.Windows.Forms.Cursors.Hand;
            this.prevchap.Location = new System.Drawing.Point(46, 268);
            this.prevchap.Name = "prevchap";
            this.prevchap.Size = new System.Drawing.Size(36, 22);
            this.prevchap.TabIndex = 2;
            this.prevchap.Text = "<<";
            this.prevchap.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.prevchap.Visible = false;
            this.prevchap.Click += new System.EventHandler(this.prevchap_Click);
            //
            // label11
            //
            // Play / pause toggle for either player.
            this.label11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label11.Location = new System.Drawing.Point(86, 268);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(104, 22);
            this.label11.TabIndex = 3;
            this.label11.Text = "Play / Pause";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label11.Click += new System.EventHandler(this.label11_Click);
            //
            // nextchap
            //
            this.nextchap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nextchap.Cursor = System.Windows.Forms.Cursors.Hand;
            this.nextchap.Location = new System.Drawing.Point(194, 268);
            this.nextchap.Name = "nextchap";
            this.nextchap.Size = new System.Drawing.Size(36, 22);
            this.nextchap.TabIndex = 4;
            this.nextchap.Text = ">>";
            this.nextchap.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nextchap.Visible = false;
            this.nextchap.Click += new System.EventHandler(this.nextchap_Click);
            //
            // nexttitle
            //
            this.nexttitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nexttitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.nexttitle.Location = new System.Drawing.Point(234, 268);
            this.nexttitle.Name = "nexttitle";
            this.nexttitle.Size = new System.Drawing.Size(36, 22);
            this.nexttitle.TabIndex = 5;
            this.nexttitle.Text = ">>|";
            this.nexttitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nexttitle.Visible = false;
            this.nexttitle.Click += new System.EventHandler(this.nexttitle_Click);
            //
            // scenephoto
            //
            this.scenephoto.Location = new System.Drawing.Point(6, 298);
            this.scenephoto.Name = "scenephoto";
            this.scenephoto.Size = new System.Drawing.Size(110, 26);
            this.scenephoto.TabIndex = 6;
            this.scenephoto.Text = "Scene Photo";
            this.scenephoto.UseVisualStyleBackColor = true;
            this.scenephoto.Click += new System.EventHandler(this.scenephoto_Click);
            //
            // aspectfromframe
            //
            this.aspectfromframe.Location = new System.Drawing.Point(120, 298);
            this.aspectfromframe.Name = "aspectfromframe";
            this.aspectfromframe.Size = new System.Drawing.Size(120, 26);
            this.aspectfromframe.TabIndex = 7;
            this.aspectfromframe.Text = "Aspect from Frame";
            this.aspectfromframe.UseVisualStyleBackColor = true;
            this.aspectfromframe.Click += new System.EventHandler(this.aspectfromframe_Click);
            //
            // ocrcastcrew
            //
            this.ocrcastcrew.Location = new System.Drawing.Point(244, 298);
            this.ocrcastcrew.Name = "ocrcastcrew";
            this.ocrcastcrew.Size = new System.Drawing.Size(110, 26);
            this.ocrcastcrew.TabIndex = 8;
            this.ocrcastcrew.Text = "OCR Cast/Crew";
            this.ocrcastcrew.UseVisualStyleBackColor = true;
            this.ocrcastcrew.Click += new System.EventHandler(this.ocrcastcrew_Click);
            //
            // groupBox3
            //
            this.groupBox3.Controls.Add(this.audio);
            this.groupBox3.Controls.Add(this.subtitles);
            this.groupBox3.Location = new System.Drawing.Point(380, 340);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(360, 254);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Audio and Subtitles";
            //
            // audio
            //
            // Row 0 (the new-row placeholder) must exist when the window loads: DVDInfo_Load reads
            // the column lists from its cells, and the scan clones it for each track.
            this.audio.AllowUserToAddRows = true;
            this.audio.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.audio.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.country,
            this.format,
            this.channels});
            this.audio.Location = new System.Drawing.Point(6, 18);
            this.audio.Name = "audio";
            this.audio.RowHeadersWidth = 24;
            this.audio.Size = new System.Drawing.Size(348, 130);
            this.audio.TabIndex = 0;
            //
            // country
            //
            // The host's audio content names (languages, "Audio Descriptive", "Commentary" ...).
            this.country.HeaderText = "Audio Content";
            this.country.Items.AddRange(new object[] {
            "English",
            "French",
            "Spanish",
            "Japanese",
            "Mandarin",
            "Commentary",
            "Music Only",
            "Other",
            "German",
            "Italian",
            "Russian",
            "Dutch",
            "Swedish",
            "Norwegian",
            "Danish",
            "Finnish",
            "Portuguese",
            "Cantonese",
            "Korean",
            "Hindi",
            "Polish",
            "Arabic",
            "Bulgarian",
            "Czech",
            "Greek",
            "Hebrew",
            "Hungarian",
            "Tagalog",
            "Romanian",
            "Icelandic",
            "Farsi",
            "Turkish",
            "Audio Descriptive",
            "Thai",
            "Catalan",
            "Croatian",
            "Slovak",
            "Slovenian",
            "Ukrainian",
            "Vietnamese",
            "Indonesian",
            "Malay"});
            this.country.Name = "country";
            this.country.Width = 100;
            //
            // format
            //
            // The host's audio formats, which hold the names the DVD and Blu-ray scans write.
            this.format.HeaderText = "Format";
            this.format.Items.AddRange(new object[] {
            "Dolby Digital",
            "Dolby Digital EX",
            "Dolby Digital Plus",
            "Dolby TrueHD",
            "DTS",
            "DTS ES",
            "DTS-HD High Res",
            "DTS-HD Master Audio",
            "PCM",
            "MPEG-1",
            "MPEG-2",
            "Other"});
            this.format.Name = "format";
            this.format.Width = 120;
            //
            // channels
            //
            // The host's channel names, which hold the names the DVD and Blu-ray scans write.
            this.channels.HeaderText = "Channels";
            this.channels.Items.AddRange(new object[] {
            "Mono",
            "2-Channel Stereo",
            "Dolby Surround",
            "2.0",
            "2.1",
            "3.0",
            "3.1",
            "4.0",
            "4.1",
            "5.0",
            "5.1",
            "5.1 (Matrixed 6.1)",
            "6.0",
            "6.1 (Discrete)",
            "7.0",
            "7.1"});
            this.channels.Name = "channels";
            this.channels.Width = 100;
            //
            // subtitles
            //
            this.subtitles.AllowUserToAddRows = true;
            this.subtitles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.subtitles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.language});
            this.subtitles.Location = new System.Drawing.Point(6, 152);
            this.subtitles.Name = "subtitles";
            this.subtitles.RowHeadersWidth = 24;
            this.subtitles.Size = new System.Drawing.Size(200, 96);
            this.subtitles.TabIndex = 1;
            //
            // language
            //
            // The host's subtitle languages and "Chinese": the scan keeps the first word of a
            // language's English name. Both starts read this list from the grid.
            this.language.HeaderText = "Subtitles";
            this.language.Items.AddRange(new object[] {
            "English",
            "French",
            "Spanish",
            "Japanese",
            "Mandarin",
            "Commentary",
            "Other",
            "German",
            "Italian",
            "Russian",
            "Dutch",
            "Swedish",
            "Norwegian",
            "Danish",
            "Finnish",
            "Portuguese",
            "Cantonese",
            "Korean",
            "Hindi",
            "Polish",
            "Arabic",
            "Bulgarian",
            "Czech",
            "Greek",
            "Hebrew",
            "Hungarian",
            "Tagalog",
            "Romanian",
            "Icelandic",
            "Farsi",
            "Turkish",
            "Thai",
            "Catalan",
            "Croatian",
            "Slovak",
            "Slovenian",
            "Ukrainian",
            "Vietnamese",
            "Indonesian",
            "Malay",
            "Chinese"});
            this.language.Name = "language";
            this.language.Width = 150;
            //
            // groupBox7
            //
            this.groupBox7.Controls.Add(this.otherfeatures);
            this.groupBox7.Location = new System.Drawing.Point(380, 598);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(360, 122);
            this.groupBox7.TabIndex = 11;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Other Features";
            //
            // otherfeatures
            //
            this.otherfeatures.Location = new System.Drawing.Point(6, 18);
            this.otherfeatures.Name = "otherfeatures";
            this.otherfeatures.Size = new System.Drawing.Size(348, 98);
            this.otherfeatures.TabIndex = 0;
            this.otherfeatures.Text = "";
            //
            // groupBox10
            //
            this.groupBox10.Controls.Add(this.label4);
            this.groupBox10.Controls.Add(this.upcean);
            this.groupBox10.Controls.Add(this.label5);
            this.groupBox10.Controls.Add(this.combolocality);
            this.groupBox10.Controls.Add(this.label25);
            this.groupBox10.Controls.Add(this.combo_collectionType);
            this.groupBox10.Controls.Add(this.label26);
            this.groupBox10.Controls.Add(this.optionalTag);
            this.groupBox10.Controls.Add(this.label6);
            this.groupBox10.Controls.Add(this.combo_mediatype);
            this.groupBox10.Controls.Add(this.label8);
            this.groupBox10.Controls.Add(this.combo_layers);
            this.groupBox10.Controls.Add(this.label7);
            this.groupBox10.Controls.Add(this.combo_side);
            this.groupBox10.Controls.Add(this.label9);
            this.groupBox10.Controls.Add(this.runningtime);
            this.groupBox10.Controls.Add(this.label16);
            this.groupBox10.Controls.Add(this.disclabel);
            this.groupBox10.Controls.Add(this.label10);
            this.groupBox10.Controls.Add(this.DVDPdiscID);
            this.groupBox10.Location = new System.Drawing.Point(748, 4);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(344, 236);
            this.groupBox10.TabIndex = 12;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Profile";
            //
            // label4
            //
            this.label4.Location = new System.Drawing.Point(8, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 0;
            this.label4.Text = "UPC/EAN:";
            //
            // upcean
            //
            // The profile ID: a UPC/EAN, "M" and a manual number, or "I" and a disc ID.
            this.upcean.Location = new System.Drawing.Point(100, 19);
            this.upcean.Name = "upcean";
            this.upcean.Size = new System.Drawing.Size(236, 20);
            this.upcean.TabIndex = 1;
            this.upcean.TextChanged += new System.EventHandler(this.upcean_TextChanged);
            //
            // label5
            //
            this.label5.Location = new System.Drawing.Point(8, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 16);
            this.label5.TabIndex = 2;
            this.label5.Text = "Locality:";
            //
            // combolocality
            //
            // In the host's locality ID order: on its own, BuildDVD takes the index as the ID. The
            // host replaces the list with its own.
            this.combolocality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combolocality.Items.AddRange(new object[] {
            "United States",
            "New Zealand",
            "Australia",
            "Canada",
            "United Kingdom",
            "Germany",
            "France",
            "Japan"});
            this.combolocality.Location = new System.Drawing.Point(100, 45);
            this.combolocality.Name = "combolocality";
            this.combolocality.Size = new System.Drawing.Size(236, 21);
            this.combolocality.TabIndex = 3;
            this.combolocality.SelectedIndex = 0;
            this.combolocality.SelectedIndexChanged += new System.EventHandler(this.combolocality_SelectedIndexChanged);
            //
            // label25
            //
            this.label25.Location = new System.Drawing.Point(8, 74);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(88, 16);
            this.label25.TabIndex = 4;
            this.label25.Text = "Collection:";
            //
            // combo_collectionType
            //
            // Index + 1 is the collection type; the host appends its custom categories.
            this.combo_collectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_collectionType.Items.AddRange(new object[] {
            "Owned",
            "Ordered",
            "Wish List"});
            this.combo_collectionType.Location = new System.Drawing.Point(100, 71);
            this.combo_collectionType.Name = "combo_collectionType";
            this.combo_collectionType.Size = new System.Drawing.Size(236, 21);
            this.combo_collectionType.TabIndex = 5;
            this.combo_collectionType.SelectedIndex = 0;
            //
            // label26
            //
            this.label26.Location = new System.Drawing.Point(8, 100);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(88, 16);
            this.label26.TabIndex = 6;
            this.label26.Text = "Tag:";
            //
            // optionalTag
            //
            this.optionalTag.Location = new System.Drawing.Point(100, 97);
            this.optionalTag.Name = "optionalTag";
            this.optionalTag.Size = new System.Drawing.Size(236, 20);
            this.optionalTag.TabIndex = 7;
            //
            // label6
            //
            this.label6.Location = new System.Drawing.Point(8, 126);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 16);
            this.label6.TabIndex = 8;
            this.label6.Text = "Media Type:";
            //
            // combo_mediatype
            //
            this.combo_mediatype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_mediatype.Items.AddRange(new object[] {
            "DVD",
            "BD",
            "HDDVD"});
            this.combo_mediatype.Location = new System.Drawing.Point(100, 123);
            this.combo_mediatype.Name = "combo_mediatype";
            this.combo_mediatype.Size = new System.Drawing.Size(80, 21);
            this.combo_mediatype.TabIndex = 9;
            this.combo_mediatype.SelectedIndex = 0;
            //
            // label8
            //
            this.label8.Location = new System.Drawing.Point(190, 126);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(54, 16);
            this.label8.TabIndex = 10;
            this.label8.Text = "Layers:";
            //
            // combo_layers
            //
            this.combo_layers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_layers.Items.AddRange(new object[] {
            "SL",
            "DL",
            "XL",
            "Unknown"});
            this.combo_layers.Location = new System.Drawing.Point(246, 123);
            this.combo_layers.Name = "combo_layers";
            this.combo_layers.Size = new System.Drawing.Size(90, 21);
            this.combo_layers.TabIndex = 11;
            //
            // label7
            //
            this.label7.Location = new System.Drawing.Point(8, 152);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 16);
            this.label7.TabIndex = 12;
            this.label7.Text = "Side:";
            //
            // combo_side
            //
            this.combo_side.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_side.Items.AddRange(new object[] {
            "SideA",
            "SideB"});
            this.combo_side.Location = new System.Drawing.Point(100, 149);
            this.combo_side.Name = "combo_side";
            this.combo_side.Size = new System.Drawing.Size(80, 21);
            this.combo_side.TabIndex = 13;
            this.combo_side.SelectedIndex = 0;
            //
            // label9
            //
            this.label9.Location = new System.Drawing.Point(190, 152);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(54, 16);
            this.label9.TabIndex = 14;
            this.label9.Text = "Runtime:";
            //
            // runningtime
            //
            // hh:mm:ss; BuildDVD and menuItem5_Click split it at the colons.
            this.runningtime.Location = new System.Drawing.Point(246, 149);
            this.runningtime.Mask = "00:00:00";
            this.runningtime.Name = "runningtime";
            this.runningtime.Size = new System.Drawing.Size(90, 20);
            this.runningtime.TabIndex = 15;
            //
            // label16
            //
            this.label16.Location = new System.Drawing.Point(8, 178);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(88, 16);
            this.label16.TabIndex = 16;
            this.label16.Text = "Disc Label:";
            //
            // disclabel
            //
            this.disclabel.Location = new System.Drawing.Point(100, 175);
            this.disclabel.Name = "disclabel";
            this.disclabel.Size = new System.Drawing.Size(236, 20);
            this.disclabel.TabIndex = 17;
            //
            // label10
            //
            this.label10.Location = new System.Drawing.Point(8, 204);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 16);
            this.label10.TabIndex = 18;
            this.label10.Text = "Disc ID:";
            //
            // DVDPdiscID
            //
            this.DVDPdiscID.Location = new System.Drawing.Point(100, 201);
            this.DVDPdiscID.Name = "DVDPdiscID";
            this.DVDPdiscID.Size = new System.Drawing.Size(236, 20);
            this.DVDPdiscID.TabIndex = 19;
            //
            // groupBox9
            //
            this.groupBox9.Controls.Add(this.label15);
            this.groupBox9.Controls.Add(this.maintitle);
            this.groupBox9.Controls.Add(this.label17);
            this.groupBox9.Controls.Add(this.mpaarating);
            this.groupBox9.Controls.Add(this.label20);
            this.groupBox9.Controls.Add(this.ratingorg);
            this.groupBox9.Controls.Add(this.label18);
            this.groupBox9.Controls.Add(this.releasedate);
            this.groupBox9.Controls.Add(this.label22);
            this.groupBox9.Controls.Add(this.director);
            this.groupBox9.Controls.Add(this.label21);
            this.groupBox9.Controls.Add(this.author);
            this.groupBox9.Controls.Add(this.label24);
            this.groupBox9.Controls.Add(this.genre);
            this.groupBox9.Controls.Add(this.label19);
            this.groupBox9.Controls.Add(this.mediaCo);
            this.groupBox9.Location = new System.Drawing.Point(748, 244);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(344, 212);
            this.groupBox9.TabIndex = 13;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Title Information";
            //
            // label15
            //
            this.label15.Location = new System.Drawing.Point(8, 22);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(88, 16);
            this.label15.TabIndex = 0;
            this.label15.Text = "Title:";
            //
            // maintitle
            //
            this.maintitle.Location = new System.Drawing.Point(100, 19);
            this.maintitle.Name = "maintitle";
            this.maintitle.Size = new System.Drawing.Size(236, 20);
            this.maintitle.TabIndex = 1;
            //
            // label17
            //
            this.label17.Location = new System.Drawing.Point(8, 48);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(88, 16);
            this.label17.TabIndex = 2;
            this.label17.Text = "Rating:";
            //
            // mpaarating
            //
            this.mpaarating.Location = new System.Drawing.Point(100, 45);
            this.mpaarating.Name = "mpaarating";
            this.mpaarating.Size = new System.Drawing.Size(70, 20);
            this.mpaarating.TabIndex = 3;
            //
            // label20
            //
            this.label20.Location = new System.Drawing.Point(176, 48);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(68, 16);
            this.label20.TabIndex = 4;
            this.label20.Text = "Rating Org:";
            //
            // ratingorg
            //
            this.ratingorg.Location = new System.Drawing.Point(246, 45);
            this.ratingorg.Name = "ratingorg";
            this.ratingorg.Size = new System.Drawing.Size(90, 20);
            this.ratingorg.TabIndex = 5;
            //
            // label18
            //
            this.label18.Location = new System.Drawing.Point(8, 74);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(88, 16);
            this.label18.TabIndex = 6;
            this.label18.Text = "Release Date:";
            //
            // releasedate
            //
            this.releasedate.Location = new System.Drawing.Point(100, 71);
            this.releasedate.Name = "releasedate";
            this.releasedate.Size = new System.Drawing.Size(236, 20);
            this.releasedate.TabIndex = 7;
            //
            // label22
            //
            this.label22.Location = new System.Drawing.Point(8, 100);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(88, 16);
            this.label22.TabIndex = 8;
            this.label22.Text = "Director:";
            //
            // director
            //
            // Names as "First Last", several separated by ';'.
            this.director.Location = new System.Drawing.Point(100, 97);
            this.director.Name = "director";
            this.director.Size = new System.Drawing.Size(236, 20);
            this.director.TabIndex = 9;
            //
            // label21
            //
            this.label21.Location = new System.Drawing.Point(8, 126);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(88, 16);
            this.label21.TabIndex = 10;
            this.label21.Text = "Author / Cast:";
            //
            // author
            //
            this.author.Location = new System.Drawing.Point(100, 123);
            this.author.Name = "author";
            this.author.Size = new System.Drawing.Size(236, 20);
            this.author.TabIndex = 11;
            //
            // label24
            //
            this.label24.Location = new System.Drawing.Point(8, 152);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(88, 16);
            this.label24.TabIndex = 12;
            this.label24.Text = "Genre:";
            //
            // genre
            //
            this.genre.Location = new System.Drawing.Point(100, 149);
            this.genre.Name = "genre";
            this.genre.Size = new System.Drawing.Size(236, 20);
            this.genre.TabIndex = 13;
            //
            // label19
            //
            this.label19.Location = new System.Drawing.Point(8, 178);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(88, 16);
            this.label19.TabIndex = 14;
            this.label19.Text = "Media Co.:";
            //
            // mediaCo
            //
            this.mediaCo.Location = new System.Drawing.Point(100, 175);
            this.mediaCo.Name = "mediaCo";
            this.mediaCo.Size = new System.Drawing.Size(236, 20);
            this.mediaCo.TabIndex = 15;
            //
            // groupBox4
            //
            this.groupBox4.Controls.Add(this.cb_ntsc);
            this.groupBox4.Controls.Add(this.cb_pal);
            this.groupBox4.Controls.Add(this.cb_2D);
            this.groupBox4.Controls.Add(this.cb_fullscreen);
            this.groupBox4.Controls.Add(this.cb_widescreen);
            this.groupBox4.Controls.Add(this.cb_3D);
            this.groupBox4.Controls.Add(this.cb_16x9);
            this.groupBox4.Controls.Add(this.cb_panscan);
            this.groupBox4.Controls.Add(this.cb_anaglyph);
            this.groupBox4.Controls.Add(this.cb_color);
            this.groupBox4.Controls.Add(this.cb_Colorized);
            this.groupBox4.Controls.Add(this.cb_mixed);
            this.groupBox4.Controls.Add(this.cb_bw);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.combo_aspect);
            this.groupBox4.Location = new System.Drawing.Point(748, 460);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(344, 156);
            this.groupBox4.TabIndex = 14;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Video";
            //
            // cb_ntsc
            //
            this.cb_ntsc.Location = new System.Drawing.Point(8, 18);
            this.cb_ntsc.Name = "cb_ntsc";
            this.cb_ntsc.Size = new System.Drawing.Size(126, 20);
            this.cb_ntsc.TabIndex = 0;
            this.cb_ntsc.Text = "NTSC";
            this.cb_ntsc.UseVisualStyleBackColor = true;
            //
            // cb_pal
            //
            this.cb_pal.Location = new System.Drawing.Point(136, 18);
            this.cb_pal.Name = "cb_pal";
            this.cb_pal.Size = new System.Drawing.Size(106, 20);
            this.cb_pal.TabIndex = 1;
            this.cb_pal.Text = "PAL";
            this.cb_pal.UseVisualStyleBackColor = true;
            //
            // cb_2D
            //
            this.cb_2D.Location = new System.Drawing.Point(244, 18);
            this.cb_2D.Name = "cb_2D";
            this.cb_2D.Size = new System.Drawing.Size(94, 20);
            this.cb_2D.TabIndex = 2;
            this.cb_2D.Text = "2D";
            this.cb_2D.UseVisualStyleBackColor = true;
            //
            // cb_fullscreen
            //
            this.cb_fullscreen.Location = new System.Drawing.Point(8, 38);
            this.cb_fullscreen.Name = "cb_fullscreen";
            this.cb_fullscreen.Size = new System.Drawing.Size(126, 20);
            this.cb_fullscreen.TabIndex = 3;
            this.cb_fullscreen.Text = "Full Frame";
            this.cb_fullscreen.UseVisualStyleBackColor = true;
            //
            // cb_widescreen
            //
            this.cb_widescreen.Location = new System.Drawing.Point(136, 38);
            this.cb_widescreen.Name = "cb_widescreen";
            this.cb_widescreen.Size = new System.Drawing.Size(106, 20);
            this.cb_widescreen.TabIndex = 4;
            this.cb_widescreen.Text = "Widescreen";
            this.cb_widescreen.UseVisualStyleBackColor = true;
            //
            // cb_3D
            //
            this.cb_3D.Location = new System.Drawing.Point(244, 38);
            this.cb_3D.Name = "cb_3D";
            this.cb_3D.Size = new System.Drawing.Size(94, 20);
            this.cb_3D.TabIndex = 5;
            this.cb_3D.Text = "3D Blu-ray";
            this.cb_3D.UseVisualStyleBackColor = true;
            //
            // cb_16x9
            //
            this.cb_16x9.Location = new System.Drawing.Point(8, 58);
            this.cb_16x9.Name = "cb_16x9";
            this.cb_16x9.Size = new System.Drawing.Size(126, 20);
            this.cb_16x9.TabIndex = 6;
            this.cb_16x9.Text = "16x9 Enhanced";
            this.cb_16x9.UseVisualStyleBackColor = true;
            //
            // cb_panscan
            //
            this.cb_panscan.Location = new System.Drawing.Point(136, 58);
            this.cb_panscan.Name = "cb_panscan";
            this.cb_panscan.Size = new System.Drawing.Size(106, 20);
            this.cb_panscan.TabIndex = 7;
            this.cb_panscan.Text = "Pan and Scan";
            this.cb_panscan.UseVisualStyleBackColor = true;
            //
            // cb_anaglyph
            //
            this.cb_anaglyph.Location = new System.Drawing.Point(244, 58);
            this.cb_anaglyph.Name = "cb_anaglyph";
            this.cb_anaglyph.Size = new System.Drawing.Size(94, 20);
            this.cb_anaglyph.TabIndex = 8;
            this.cb_anaglyph.Text = "Anaglyph";
            this.cb_anaglyph.UseVisualStyleBackColor = true;
            //
            // cb_color
            //
            this.cb_color.Location = new System.Drawing.Point(8, 78);
            this.cb_color.Name = "cb_color";
            this.cb_color.Size = new System.Drawing.Size(126, 20);
            this.cb_color.TabIndex = 9;
            this.cb_color.Text = "Color";
            this.cb_color.UseVisualStyleBackColor = true;
            //
            // cb_Colorized
            //
            this.cb_Colorized.Location = new System.Drawing.Point(136, 78);
            this.cb_Colorized.Name = "cb_Colorized";
            this.cb_Colorized.Size = new System.Drawing.Size(106, 20);
            this.cb_Colorized.TabIndex = 10;
            this.cb_Colorized.Text = "Colorized";
            this.cb_Colorized.UseVisualStyleBackColor = true;
            //
            // cb_mixed
            //
            this.cb_mixed.Location = new System.Drawing.Point(244, 78);
            this.cb_mixed.Name = "cb_mixed";
            this.cb_mixed.Size = new System.Drawing.Size(94, 20);
            this.cb_mixed.TabIndex = 11;
            this.cb_mixed.Text = "Mixed";
            this.cb_mixed.UseVisualStyleBackColor = true;
            //
            // cb_bw
            //
            this.cb_bw.Location = new System.Drawing.Point(8, 98);
            this.cb_bw.Name = "cb_bw";
            this.cb_bw.Size = new System.Drawing.Size(126, 20);
            this.cb_bw.TabIndex = 12;
            this.cb_bw.Text = "Black and White";
            this.cb_bw.UseVisualStyleBackColor = true;
            //
            // label12
            //
            this.label12.Location = new System.Drawing.Point(8, 127);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(88, 16);
            this.label12.TabIndex = 13;
            this.label12.Text = "Aspect Ratio:";
            //
            // combo_aspect
            //
            // Index 0 is full screen and index 1 widescreen (the Blu-ray scan reads them by index);
            // MyMouseUp selects the others by their exact text.
            this.combo_aspect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_aspect.Items.AddRange(new object[] {
            "1.33:1 = ( 4:3 )",
            "1.78:1 = ( 16:9 )",
            "1.85:1 = ( 37:20 )",
            "2.20:1 = ( 11:5 )",
            "2.35:1 = ( 47:20 )",
            "2:39:1 = (160:67)"});
            this.combo_aspect.Location = new System.Drawing.Point(100, 124);
            this.combo_aspect.Name = "combo_aspect";
            this.combo_aspect.Size = new System.Drawing.Size(236, 21);
            this.combo_aspect.TabIndex = 14;
            this.combo_aspect.SelectedIndex = 0;
            //
            // groupBox5
            //
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.cb_regions_1);
            this.groupBox5.Controls.Add(this.cb_regions_2);
            this.groupBox5.Controls.Add(this.cb_regions_3);
            this.groupBox5.Controls.Add(this.cb_regions_4);
            this.groupBox5.Controls.Add(this.cb_regions_5);
            this.groupBox5.Controls.Add(this.cb_regions_6);
            this.groupBox5.Controls.Add(this.cb_regions_7);
            this.groupBox5.Controls.Add(this.cb_regions_8);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.cb_region_A);
            this.groupBox5.Controls.Add(this.cb_region_B);
            this.groupBox5.Controls.Add(this.cb_region_C);
            this.groupBox5.Location = new System.Drawing.Point(748, 620);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(344, 76);
            this.groupBox5.TabIndex = 15;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Regions";
            //
            // label13
            //
            this.label13.Location = new System.Drawing.Point(8, 22);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(52, 16);
            this.label13.TabIndex = 0;
            this.label13.Text = "DVD:";
            //
            // label14
            //
            this.label14.Location = new System.Drawing.Point(8, 48);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(52, 16);
            this.label14.TabIndex = 9;
            this.label14.Text = "Blu-ray:";
            //
            // cb_regions_1
            //
            this.cb_regions_1.Location = new System.Drawing.Point(64, 20);
            this.cb_regions_1.Name = "cb_regions_1";
            this.cb_regions_1.Size = new System.Drawing.Size(34, 20);
            this.cb_regions_1.TabIndex = 1;
            this.cb_regions_1.Text = "1";
            this.cb_regions_1.UseVisualStyleBackColor = true;
            //
            // cb_regions_2
            //
            this.cb_regions_2.Location = new System.Drawing.Point(98, 20);
            this.cb_regions_2.Name = "cb_regions_2";
            this.cb_regions_2.Size = new System.Drawing.Size(34, 20);
            this.cb_regions_2.TabIndex = 2;
            this.cb_regions_2.Text = "2";
            this.cb_regions_2.UseVisualStyleBackColor = true;
            //
            // cb_regions_3
            //
            this.cb_regions_3.Location = new System.Drawing.Point(132, 20);
            this.cb_regions_3.Name = "cb_regions_3";
            this.cb_regions_3.Size = new System.Drawing.Size(34, 20);
            this.cb_regions_3.TabIndex = 3;
            this.cb_regions_3.Text = "3";
            this.cb_regions_3.UseVisualStyleBackColor = true;
            //
            // cb_regions_4
            //
            this.cb_regions_4.Location = new System.Drawing.Point(166, 20);
            this.cb_regions_4.Name = "cb_regions_4";
            this.cb_regions_4.Size = new System.Drawing.Size(34, 20);
            this.cb_regions_4.TabIndex = 4;
            this.cb_regions_4.Text = "4";
            this.cb_regions_4.UseVisualStyleBackColor = true;
            //
            // cb_regions_5
            //
            this.cb_regions_5.Location = new System.Drawing.Point(200, 20);
            this.cb_regions_5.Name = "cb_regions_5";
            this.cb_regions_5.Size = new System.Drawing.Size(34, 20);
            this.cb_regions_5.TabIndex = 5;
            this.cb_regions_5.Text = "5";
            this.cb_regions_5.UseVisualStyleBackColor = true;
            //
            // cb_regions_6
            //
            this.cb_regions_6.Location = new System.Drawing.Point(234, 20);
            this.cb_regions_6.Name = "cb_regions_6";
            this.cb_regions_6.Size = new System.Drawing.Size(34, 20);
            this.cb_regions_6.TabIndex = 6;
            this.cb_regions_6.Text = "6";
            this.cb_regions_6.UseVisualStyleBackColor = true;
            //
            // cb_regions_7
            //
            this.cb_regions_7.Location = new System.Drawing.Point(268, 20);
            this.cb_regions_7.Name = "cb_regions_7";
            this.cb_regions_7.Size = new System.Drawing.Size(34, 20);
            this.cb_regions_7.TabIndex = 7;
            this.cb_regions_7.Text = "7";
            this.cb_regions_7.UseVisualStyleBackColor = true;
            //
            // cb_regions_8
            //
            this.cb_regions_8.Location = new System.Drawing.Point(302, 20);
            this.cb_regions_8.Name = "cb_regions_8";
            this.cb_regions_8.Size = new System.Drawing.Size(34, 20);
            this.cb_regions_8.TabIndex = 8;
            this.cb_regions_8.Text = "8";
            this.cb_regions_8.UseVisualStyleBackColor = true;
            //
            // cb_region_A
            //
            this.cb_region_A.Location = new System.Drawing.Point(64, 46);
            this.cb_region_A.Name = "cb_region_A";
            this.cb_region_A.Size = new System.Drawing.Size(40, 20);
            this.cb_region_A.TabIndex = 10;
            this.cb_region_A.Text = "A";
            this.cb_region_A.UseVisualStyleBackColor = true;
            //
            // cb_region_B
            //
            this.cb_region_B.Location = new System.Drawing.Point(108, 46);
            this.cb_region_B.Name = "cb_region_B";
            this.cb_region_B.Size = new System.Drawing.Size(40, 20);
            this.cb_region_B.TabIndex = 11;
            this.cb_region_B.Text = "B";
            this.cb_region_B.UseVisualStyleBackColor = true;
            //
            // cb_region_C
            //
            this.cb_region_C.Location = new System.Drawing.Point(152, 46);
            this.cb_region_C.Name = "cb_region_C";
            this.cb_region_C.Size = new System.Drawing.Size(40, 20);
            this.cb_region_C.TabIndex = 12;
            this.cb_region_C.Text = "C";
            this.cb_region_C.UseVisualStyleBackColor = true;
            //
            // saveFileDialog1
            //
            this.saveFileDialog1.Title = "Save As";
            //
            // DVDInfo
            //
            this.ClientSize = new System.Drawing.Size(1100, 724);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.listViewPlaylistFiles);
            this.Controls.Add(this.listViewStreamFiles);
            this.Controls.Add(this.listViewStreams);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox10);
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox5);
            this.Menu = this.mainMenu;
            this.Name = "DVDInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DVDInfo";
            this.groupBox1.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.audio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subtitles)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
