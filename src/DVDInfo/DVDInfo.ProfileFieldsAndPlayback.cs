/*
 * Fills the disc-profile form from a DiscInfo object and plays the disc through one of two engines
 * chosen by whichPlayer: the embedded Windows Media Player control ("WMP") or a DirectShow DVD
 * filter graph (".NET"). UpdateProfilerFields maps disc data onto combo boxes, text boxes, check
 * boxes and the subtitle and audio grids, normalising names and dropping duplicates or values the
 * grids' lists lack. For DirectShow, GetInterfaces builds the graph and keeps its COM interfaces
 * in form fields, FirstPlayDvd configures and runs it, and CloseInterfaces stops and releases it.
 * WndProc passes the graph's WM_DVD_EVENT notifications to OnDvdEvent, which tracks time, chapter,
 * title, domain and menu mode. The shared playState field decides which menu actions take effect.
 */
using System.Linq;
using System.Xml.Linq;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DirectShowLib;
using DirectShowLib.Dvd;
using System.Diagnostics;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DVDInfo
{
    public partial class DVDInfo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Copies every profile field of discinfo into the form controls. The video, region and
        /// feature check boxes near the end read this.discinfo, the form field, rather than the
        /// discinfo parameter. Most feature boxes are OR-ed with their flags, so a box already
        /// ticked stays ticked.
        /// </summary>
        private void UpdateProfilerFields(DiscInfo discinfo)
        {
            // Selects the first aspect item whose text contains the disc's ratio, ignoring case.
            // If no item matches, the previous selection is left as it was.
            for (int i = 0; i < combo_aspect.Items.Count; i++)
            {
                if (combo_aspect.Items[i].ToString().ToLower().Contains(discinfo.ApectRatio.ToLower()))
                {
                    combo_aspect.SelectedIndex = i;
                    break;
                }
            }
            //set widescreen mode
            if ((discinfo.video.enhanced16x9 | discinfo.video.widescreen) & discinfo.ApectRatio =="1.33")
            {
                // A 1.33 ratio on a disc flagged 16x9-enhanced or widescreen overrides the match
                // above and forces the widescreen entry. The non-short-circuit | and & evaluate
                // every operand, but give the same result here as || and &&.
                combo_aspect.SelectedItem = combo_aspect.Items[1]; // index 1 is widescreen
            }
            //
            for (int i = 0; i < combolocality.Items.Count; i++)
            {
                // Same containment match as for the aspect ratio, case-insensitive and first match
                // wins.
                if (combolocality.Items[i].ToString().ToLower().Contains(discinfo.Locality.ToLower()))
                {
                    combolocality.SelectedIndex = i;
                    break;
                }
            }
            // These three are chosen by equality with the list items, not by substring, so the
            // disc value must equal an item exactly.
            combo_layers.SelectedItem = discinfo.Layers;
            combo_mediatype.SelectedItem = discinfo.MediaType;
            combo_side.SelectedItem = discinfo.Side;
            disclabel.Text = discinfo.Label;
            DVDPdiscID.Text = discinfo.discID;
            maintitle.Text = discinfo.MainTitle;
            mpaarating.Text = discinfo.MPAARating;
            ratingorg.Text = discinfo.RatingOrg;
            releasedate.Text = discinfo.ReleaseDate;
            author.Text = discinfo.Author;
            director.Text = discinfo.Director;
            mediaCo.Text = discinfo.MediaCo;
            genre.Text = discinfo.Genre;
            // this exception is so people from BD
            //can enter more than one name. this
            //aplies to author and mediaco
            if (discinfo.LeadPerformers != "")
            {
                // Each ';'-separated performer not yet in the author text is appended after a ';'.
                // For example, author "X" with LeadPerformers "Y;X" gives "X;Y". The check is a
                // substring test on the text plus a trailing ';', so a name contained in an
                // existing name is also treated as present.
                String[] words = discinfo.LeadPerformers.Split(';');
                if (words.Length != 0)
                {
                    foreach (String word in words)
                    {
                        if (!((this.author.Text+";").Contains(word))) this.author.Text += ";" + word;
                    }
                }
                else this.author.Text += discinfo.LeadPerformers;
            }
            if (discinfo.ReleasedBy != "")
            {
                // Same merge as for performers, adding ReleasedBy names to the media company text.
                String[] words = discinfo.ReleasedBy.Split(';');
                if (words.Length != 0)
                {
                    foreach (String word in words)
                    {
                        if (!((this.mediaCo.Text+";").Contains(word))) this.mediaCo.Text += ";" + word;
                    }
                }
                else this.mediaCo.Text += discinfo.ReleasedBy;
            }
            ParseIFO pifo = new ParseIFO();
            // The running time comes from the featureruntime field passed by reference, not from
            // discinfo.
            this.runningtime.Text = pifo.PlayBackTimeToString(ref featureruntime).Trim();
            // The grid is emptied before refilling, so repeated calls do not pile up rows.
            // Duplicates are then blocked through LangFind.
            this.subtitles.Rows.Clear();
            for (int i = 0; i < discinfo.subtitles.languages.Length; i++)
            {
                // Only the first space-separated word is kept and commas are removed, so "English,
                // Forced" becomes "English".
                string language = discinfo.subtitles.languages[i].Split(' ')[0].Replace(",", "");
                DataGridViewComboBoxCell cell;
                // A language is skipped when it is "none" or when some row already holds it.
                if (!(language == "none" || this.LangFind(language)))
                {
                    // New rows are cloned from row 0, which survives Rows.Clear while the grid
                    // keeps its new-row placeholder. The cloned cell is filled in place: Mono's
                    // Cells[i] setter inserts a cell instead of replacing one.
                    DataGridViewRow dataGridViewRow = (DataGridViewRow)this.subtitles.Rows[0].Clone();
                    cell = (DataGridViewComboBoxCell)dataGridViewRow.Cells[0];
                    cell.DataSource = this.subtitlelist;
                    cell.Value = language;
                    this.subtitles.Rows.Add(dataGridViewRow);
                }
            }
            audio.Rows.Clear();
            // Each non-null track becomes at most one grid row after its names are normalised to
            // the grid's vocabulary.
            for (int i = 0; i < discinfo.audio.tracks.Length; i++)
            {
                bool validtrack = false;
                // Only DVD and Blu-ray discs accept tracks; for HD DVD or an unknown format
                // validtrack stays false and every track is skipped.
                switch (disctype)
                {
                    case VideoDiscType.DVD:
                        validtrack = true;
                        break;
                    case VideoDiscType.Bluray:
                        validtrack = true;
                        break;
                }
                if (discinfo.audio.tracks[i] != null & validtrack)
                {
                    // The country is the first space-separated word. Any "<>" inside it turns into
                    // a space, which lets multi-word names survive the split.
                    string country = discinfo.audio.tracks[i].Country.Split(' ')[0];
                    country = country.Replace("<>", " ");
                    string format = discinfo.audio.tracks[i].Format;
                    string channel = discinfo.audio.tracks[i].Channel;
                    if (country.ToLower() == "chinese") country = "Mandarin";
                    // This rewrite runs before the format checks, so a "6.1" DVD track reads "6.1
                    // (Discrete)" below and still starts with "6".
                    if (channel =="6.1") channel = "6.1 (Discrete)";
                    if (disctype == VideoDiscType.DVD)
                    {
                        // On DVD, AC3 becomes "Dolby Digital", or "Dolby Digital EX" when the
                        // channel text starts with "6"; for example "6.1" becomes "6.1 (Discrete)"
                        // and the format becomes EX.
                        if (format == "AC3")
                        {
                            format = "Dolby Digital";
                            if (channel.IndexOf("6") == 0)
                            {
                                format = "Dolby Digital EX"; //default is -EX
                            }
                        }
                        if (format == "LPCM") format = "PCM";
                        if (format.ToLower() == "mpeg2") format = "MPEG-2";
                        // An empty channel becomes "Mono" only after the AC3 check, so an AC3
                        // track with no channel stays plain "Dolby Digital".
                        if (channel == "") channel = "Mono";
                        // DTS is promoted to "DTS ES" by the same leading-"6" rule as Dolby
                        // Digital EX.
                        if (format == "DTS") {
                            if (channel.IndexOf("6") == 0)
                            {
                                format = "DTS ES"; //default is -ES
                            }
                        }
                    }
                    else
                    {
                        if (disctype == VideoDiscType.Bluray)
                        {
                            // For Blu-ray the ES or EX marker already lives in the format name, so
                            // the channel loses its spaces and suffix. For example "6.1 -ES"
                            // becomes "6.1-ES" and then "6.1".
                            if (format.Contains(" ES"))
                            {
                                channel = channel.Replace(" ", "").Replace("-ES", "");
                            }
                            if (format.Contains(" EX"))
                            {
                                channel = channel.Replace(" ", "").Replace("-EX", "");
                            }  
                        }
                    }
                    bool repeated = false ;
                    DataGridViewComboBoxCell cell;
                    // A track counts as repeated only when an existing row matches it in all three
                    // columns: country, format and channel.
                    foreach (DataGridViewRow dr in audio.Rows)
                    {
                        if (country.Equals(dr.Cells[0].Value) & format.Equals(dr.Cells[1].Value) & channel.Equals(dr.Cells[2].Value))
                        {
                            repeated = true;
                            break;
                        }
                    }
                    if (!repeated & country != "none")
                    {
                        // The row is added only if all three values are entries of the combo
                        // lists; otherwise the mismatch goes to the log and the track is dropped.
                        if (!contlist.Contains(country) | !formatlist.Contains(format) | !channellist.Contains(channel))
                            putLog("Error entering Audio data -" + country + ":" +  format  + ":" +  channel);
                        else
                        {
                            // Rows are cloned from row 0 and filled in place, as for subtitles,
                            // with each cell bound to its own list.
                            DataGridViewRow dataGridViewRow = (DataGridViewRow)this.audio.Rows[0].Clone();
                            cell = (DataGridViewComboBoxCell)dataGridViewRow.Cells[0];
                            cell.DataSource = this.contlist;
                            cell.Value = country;
                            cell = (DataGridViewComboBoxCell)dataGridViewRow.Cells[1];
                            cell.DataSource = this.formatlist;
                            cell.Value = format;
                            cell = (DataGridViewComboBoxCell)dataGridViewRow.Cells[2];
                            cell.DataSource = this.channellist;
                            cell.Value = channel;
                            this.audio.Rows.Add(dataGridViewRow);
                        }
                    }
                }
            }
            // The assignments from here on read the form's discinfo field, not the parameter.
            cb_16x9.Checked = this.discinfo.video.enhanced16x9;
            cb_fullscreen.Checked = this.discinfo.video.fullscreen;
            cb_ntsc.Checked = this.discinfo.video.ntsc;
            cb_pal.Checked = this.discinfo.video.pal;
            cb_panscan.Checked = this.discinfo.video.panscan;
            cb_region_A.Checked = this.discinfo.regions.regionA;
            cb_region_B.Checked = this.discinfo.regions.regionB;
            cb_region_C.Checked = this.discinfo.regions.regionC;
            cb_regions_1.Checked = this.discinfo.regions.region1;
            cb_regions_2.Checked = this.discinfo.regions.region2;
            cb_regions_3.Checked = this.discinfo.regions.region3;
            cb_regions_4.Checked = this.discinfo.regions.region4;
            cb_regions_5.Checked = this.discinfo.regions.region5;
            cb_regions_6.Checked = this.discinfo.regions.region6;
            cb_regions_7.Checked = this.discinfo.regions.region7;
            cb_regions_8.Checked = this.discinfo.regions.region8;
            cb_widescreen.Checked = this.discinfo.video.widescreen;
            cb_2D.Checked = this.discinfo.video.Dim2D;
            cb_3D.Checked = this.discinfo.video.Dim3DBluRay;
            cb_anaglyph.Checked = this.discinfo.video.Dim3DAnaglyph;
            // FormatColor is a bit set: 8 colour, 16 black and white, 32 colourised, 64 mixed. For
            // example, 24 ticks both colour and black and white.
            cb_color.Checked = (discinfo.FormatColor & 8) > 0;
            cb_bw.Checked = (discinfo.FormatColor & 16) > 0;
            cb_Colorized.Checked = (discinfo.FormatColor & 32) > 0;
            cb_mixed.Checked = (discinfo.FormatColor & 64) > 0;
            // |= keeps a box ticked even when the flag is false, so earlier user or lookup choices
            // survive.
            ft_bdlive.Checked |= this.discinfo.features.FEATURE_BDLive;
            ft_bonus.Checked |= this.discinfo.features.FEATURE_BonusTrailers;
            ft_closedcaptioned.Checked |= this.discinfo.features.FEATURE_ClosedCaptioned;
            ft_commentary.Checked |= this.discinfo.features.FEATURE_Commentary;
            ft_deleted.Checked |= this.discinfo.features.FEATURE_DeletedScenes;
            ft_digitalcopy.Checked |= this.discinfo.features.FEATURE_DigitalCopy;
            ft_dvdromcontent.Checked |= this.discinfo.features.FEATURE_DVDROMContent;
            ft_featurettes.Checked |= this.discinfo.features.FEATURE_Documentary;
            ft_gallery.Checked |= this.discinfo.features.FEATURE_Gallery;
            ft_games.Checked |= this.discinfo.features.FEATURE_InteractiveGame;
            ft_interviews.Checked |= this.discinfo.features.FEATURE_Interviews;
            ft_multiangle.Checked |= this.discinfo.features.FEATURE_MultiAngle;
            ft_musicvideos.Checked |= this.discinfo.features.FEATURE_MusicVideos;
            ft_outtakes.Checked |= this.discinfo.features.FEATURE_Bloopers;
            // PIP and THX are assigned rather than OR-ed, so these two boxes always take the
            // disc's value.
            ft_pictureinpicture.Checked = this.discinfo.features.FEATURE_PIP;
            ft_prodnotesbios.Checked |= this.discinfo.features.FEATURE_ProductionNotes;
            ft_scenecaccess.Checked |= this.discinfo.features.FEATURE_SceneAccess;
            ft_storyboard.Checked |= this.discinfo.features.FEATURE_StoryboardComps;
            ft_THX.Checked = this.discinfo.features.FEATURE_THX;
            ft_trailers.Checked |= this.discinfo.features.FEATURE_Trailer;
            otherfeatures.Text = this.discinfo.features.FEATURE_Other;
        }
        
        /// <summary>
        /// Scans the subtitle grid and returns true on the first row whose first cell equals value
        /// exactly, case included.
        /// </summary>
        private bool LangFind(string value)
        {
            bool found = false;
            foreach (DataGridViewRow dr in this.subtitles.Rows)
            {
                if (value == (string)dr.Cells[0].Value)
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Optionally logs the message with an "Error - caption:" prefix, then shows it in a
        /// non-modal TMsg window centred on screen. Show returns at once, so the caller continues
        /// without waiting.
        /// </summary>
        private void myMSG(string msg, string caption, bool ifLog)
        {
            if (ifLog){putLog("Error - " + caption + ": " + msg); }
            AlreTro.TMsg frmmsg = new AlreTro.TMsg();
            frmmsg.Text = caption;
            frmmsg.label1.Text = msg;
            frmmsg.StartPosition = FormStartPosition.CenterScreen;
            frmmsg.Show();
            frmmsg.BringToFront();
        }
        
        /// <summary>
        /// Static, so it can be called without a form instance. Each entry is the current date, a
        /// colon, the message and a CRLF, appended to the shared logText.
        /// </summary>
        public static void putLog(String msg)
        {
            logText += DateTime.Today + ": " + msg + "\r\n"; // Log of errors
        }
        private void clearLog()
        {
            logText = ""; // Log of errors
        }

        /// <summary>
        /// Builds the DirectShow DVD graph and keeps its interfaces in form fields. It returns
        /// false after showing an error and tearing down any partial state. Each step that checks
        /// its HRESULT throws into the catch, so a failure at any stage leaves all fields cleared
        /// by CloseInterfaces.
        /// </summary>
        private bool GetInterfaces()
        {
            int hr;
            Object o = null;
            AMDvdRenderStatus iStatus;
            try
            {
                // Create the IDvdGraphBuilder.
                dvdGraph = (IDvdGraphBuilder)new DvdGraphBuilder();

                // Get an interface to the video portion of the DVD.
                hr = dvdGraph.RenderDvdVideoVolume(null, 0, out iStatus);
                // RenderDvdVideoVolume is given a null path, so the graph builder looks for a DVD
                // volume on its own; the directory actually played is set later through
                // SetDVDDirectory.
                DsError.ThrowExceptionForHR(hr);

                // Get the IDvdInfo2 Interface.
                hr = dvdGraph.GetDvdInterface(typeof(IDvdInfo2).GUID, out o);
                DsError.ThrowExceptionForHR(hr);
                // o is nulled right after each cast, so the finally block releases it only when a
                // call fails between GetDvdInterface and the cast.
                dvdInfo = (IDvdInfo2)o; o = null;

                // Get the IDvdControl2 Interface
                hr = dvdGraph.GetDvdInterface(typeof(IDvdControl2).GUID, out o);
                DsError.ThrowExceptionForHR(hr);
                dvdCtrl = (IDvdControl2)o; o = null;

                // Get the IGraphBuilder interface, used to define filter graph
                hr = dvdGraph.GetFiltergraph(out graphBuilder);
                DsError.ThrowExceptionForHR(hr);

                // Get the IMediaControl Interface, used to control playback
                mediaCtrl = (IMediaControl)graphBuilder;

                // Get the IMediaEvent interface. IMediaEventEx is derived from IMediaEvent.
                mediaEvt = (IMediaEventEx)graphBuilder;

                // Get/define the video window interface.
                hr = dvdGraph.GetDvdInterface(typeof(IVideoWindow).GUID, out o);
                // The result of the video window query is not checked, unlike the interfaces
                // above.
                videoWin = (IVideoWindow)o; o = null;

                // Get the frame step video interface
                GetFrameStepInterface();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Could not get interfaces" + ex.Message, "DirectShow", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // Clears anything acquired before the failure so the next Play starts again from
                // GetInterfaces.
                CloseInterfaces();
                return false;
            }
            finally
            {
                // Release COM objects
                if (o != null)
                {
                    Marshal.ReleaseComObject(o);
                    o = null;
                }
            }
        }

        /// <summary>
        /// Releases the graph before the form goes away and removes the thread-exception handler
        /// added elsewhere.
        /// </summary>
        private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Release DirectShow interfaces
            CloseInterfaces();
            System.Windows.Forms.Application.ThreadException -= new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
        }

        private void MainForm_Resize(object sender, System.EventArgs e)
        {
            ResizeVideoWindow();
        }

        private void menuFileCloseDVD_Click(object sender, System.EventArgs e)
        {
            //Release DirectShow interfaces
            CloseInterfaces();
            // UpdateMenu and UpdateFrameCaption run after teardown so the menus and caption show
            // the closed state.
            UpdateMenu();
            UpdateFrameCaption();
        }

        private void menuFileExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Plays the disc in the drive selected in comboBox1. The disc type is detected from marker
        /// files, and the method then dispatches to WMP or DirectShow. With DirectShow only DVDs do
        /// anything; Blu-ray and HD DVD fall through.
        /// </summary>
        internal void menuPbackPlay_Click(object sender, System.EventArgs e)
        {
            // dvdCtrl is null before the first play and after CloseInterfaces, so this is where
            // the graph gets built.
            if (dvdCtrl == null)
            {
                // First play. Build the filter graph.
                if (!GetInterfaces())
                {
                    myMSG("Can't Get DVD Interfaces.", "Warning.", false);
                    return;
                }
            }
            // Stopping first means a .NET graph that was Playing or Paused is Stopped by the time
            // the DVD branch below checks playState.
            menuPbackStop_Click(sender, e);
            DriveInfo cdrive = new DriveInfo(comboBox1.Items[comboBox1.SelectedIndex].ToString());
            if (!cdrive.IsReady) return;
            // Detection order matters: Blu-ray index.bdmv is tested first, then the DVD
            // video_ts.ifo, then the HD DVD discid.dat, and anything else is marked unknown.
            if (File.Exists(cdrive.Name + "\\bdmv\\index.bdmv"))
            {
                disctype = VideoDiscType.Bluray;
                // When BDFeatureM2TS is empty, the first stream is played, for example
                // "D:\\bdmv\\stream\\00000.m2ts".
                diskdir = (BDFeatureM2TS != "") ? cdrive.Name + "\\bdmv\\stream\\" + BDFeatureM2TS : cdrive.Name + "\\bdmv\\stream\\00000.m2ts";
            }
            else if (File.Exists(cdrive.Name + "\\video_ts\\video_ts.ifo"))
            {
                disctype = VideoDiscType.DVD;
                diskdir = cdrive.Name + "\\video_ts\\video_ts.ifo";
            }
            else if (File.Exists(cdrive.Name + "\\adv_obj\\discid.dat"))
            {
                disctype = VideoDiscType.HDDVD;
                diskdir = cdrive.Name  + "\\adv_obj\\discid.dat";
            }
            else
            {
                disctype = VideoDiscType.UnknownFormat;
                diskdir = cdrive.Name + "VIDEO_TS\\";
            }
            if (whichPlayer == "WMP")
            {
                // For DVD the current item is reused when one exists; only an empty player gets
                // new media built from diskdir.
                WMPLib.IWMPMedia media = axWindowsMediaPlayer1.Ctlcontrols.currentItem;
                switch (disctype)
                {
                    case VideoDiscType.DVD:
                        if (axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsPaused)
                        {
                            //Pause video playback. 
                            axWindowsMediaPlayer1.Ctlcontrols.pause();
                        }
                        else
                        {
                            if (media == null)
                            {
                                //Start video playback.
                                media = axWindowsMediaPlayer1.newMedia(diskdir);
                                axWindowsMediaPlayer1.currentMedia = media;
                                media.name = cdrive.VolumeLabel;
                            }
                            axWindowsMediaPlayer1.Ctlcontrols.play(); 
                        }
                        break;
                    // Blu-ray always replaces the current media with the chosen stream file. Any
                    // exception from setting its display name is swallowed so play is still
                    // reached.
                    case VideoDiscType.Bluray:
                        media = axWindowsMediaPlayer1.newMedia(diskdir);
                        axWindowsMediaPlayer1.currentMedia = media;
                        try
                        {
                            media.name = cdrive.VolumeLabel;
                        }
                        catch{}
                        axWindowsMediaPlayer1.Ctlcontrols.play();
                        break;
                    case VideoDiscType.HDDVD: //its not supported!
                        break;
                }
                // Returning here keeps WMP playback from ever reaching the DirectShow code below.
                return;
             
            }
            switch (disctype) 
            {
                case VideoDiscType.DVD:
                // In the Init state FirstPlayDvd builds and runs the graph; SetDVDDirectory is
                // called again only when that succeeds.
                if (playState == PlayState.Init)
                {
                    //Initial the filter graph and run it.
                    if (FirstPlayDvd(diskdir))
                        dvdCtrl.SetDVDDirectory(diskdir);
                }
                else
                {
                    dvdCtrl.SetDVDDirectory(diskdir);
                    // Nothing more happens without a media control or when already playing. After
                    // the stop above, a .NET graph is normally Stopped here and gets run again.
                    if (mediaCtrl == null || playState == PlayState.Playing)
                        return;
                    // Start playing.
                    int hr = mediaCtrl.Run();
                    DsError.ThrowExceptionForHR(hr);
                    playState = PlayState.Playing;
                    // Enable the dvd buttons if the menu is on
                    if (menuMode == MenuMode.Still && dvdCtrl != null)
                    {
                        hr = dvdCtrl.StillOff();
                        DsError.ThrowExceptionForHR(hr);
                    }
                }
                UpdateMenu();
                UpdateFrameCaption();
                break;
                case VideoDiscType.Bluray:
                    break;
                case VideoDiscType.HDDVD: //its not supported!
                    break;
            };
        }

        /// <summary>
        /// "WMP" pauses the control at once. ".NET" pauses the graph only while Playing and records
        /// Paused. Any other player value does nothing.
        /// </summary>
        private void menuPbackPause_Click(object sender, System.EventArgs e)
        {
            switch (whichPlayer)
            { case "WMP" :
                axWindowsMediaPlayer1.Ctlcontrols.pause();
                return;
              case ".NET" :
                if (mediaCtrl == null || playState != PlayState.Playing)
                    break;
                    //Pause playback
                    int hr = mediaCtrl.Pause();
                    DsError.ThrowExceptionForHR(hr);
                    playState = PlayState.Paused;
                    UpdateMenu();
                    UpdateFrameCaption();
                break;
            default:
                return;
            }
                  
        }

        /// <summary>
        /// The DirectShow graph is stopped only from Playing or Paused, and the Stop result is not
        /// checked. Any player value other than ".NET" stops the WMP control.
        /// </summary>
        private void menuPbackStop_Click(object sender, System.EventArgs e)
        {
            if (whichPlayer == ".NET")
            {
                if (mediaCtrl == null || (playState != PlayState.Playing && playState != PlayState.Paused))
                    return;
                //Stop Playback
                int hr = mediaCtrl.Stop();
                playState = PlayState.Stopped;
                UpdateMenu();
                UpdateFrameCaption();
            }
            else
            {
                axWindowsMediaPlayer1.Ctlcontrols.stop();
            }
        }

        /// <summary>
        /// Frame stepping needs videoStep, which is set only when the decoder reported it can step.
        /// The graph is paused first if needed, then advanced by one frame.
        /// </summary>
        private void menuPbackStepFw_Click(object sender, System.EventArgs e)
        {
            if (videoStep == null || mediaCtrl == null)
                return;

            if ( playState != PlayState.Paused )
            {
                int hr = mediaCtrl.Pause();
                DsError.ThrowExceptionForHR(hr);
            }
            playState = PlayState.Paused;

            // Single step
            int hr2 = videoStep.Step( 1, null);
            DsError.ThrowExceptionForHR(hr2);

            UpdateMenu();
            UpdateFrameCaption();
        }
        private void menuPbackNextChapt_Click(object sender, System.EventArgs e)
        {
            if (playState != PlayState.Playing || dvdCtrl == null)
                return;

            // Stop playing the old chapter, start playback at the new chapter
            int hr = dvdCtrl.PlayNextChapter(DvdCmdFlags.SendEvents, out cmdOption);
            if (hr < 0) myMSG("Prohibited Operation", "Chapter Change", false);
            if (cmdOption != null) // Track pending commands
            {
                pendingCmd = true;
            }
            if (cmdOption != null) // Track pending commands
            {
                pendingCmd = true;
            }

            UpdateMenu();
        }

        private void menuPbackPrevChapt_Click(object sender, System.EventArgs e)
        {
            if (playState != PlayState.Playing || dvdCtrl == null)
                return;

            // Stop playing the old chapter, start playback at the new chapter
            int hr = dvdCtrl.PlayPrevChapter(DvdCmdFlags.SendEvents, out cmdOption);
            if (hr < 0) myMSG("Prohibited Operation", "Chapter Change", false);
            if (cmdOption != null) // Track pending commands
                pendingCmd = true;

            UpdateMenu();
        }

        private void menuPbackFullscreen_Click(object sender, System.EventArgs e)
        {
            ToggleFullScreen();
        }

        private void menuOptionRootMenu_Click(object sender, System.EventArgs e)
        {
            // WMP reacts only when its status text, trimmed and lower-cased, begins with
            // "playing".
            if (whichPlayer == "WMP") 
            {
                if (axWindowsMediaPlayer1.status.ToLower().Trim().IndexOf("playing") == 0) 
                {
                    WMPLib.IWMPDVD dvdCtl = axWindowsMediaPlayer1.dvd;
                    dvdCtl.topMenu(); 
                }
            }else {
                
                if (playState != PlayState.Playing || dvdCtrl == null)
                    return;

                IDvdCmd pCmd = null;
                // Turn on the root menu
                int hr = dvdCtrl.ShowMenu(DvdMenuId.Root, DvdCmdFlags.Block | DvdCmdFlags.Flush, out pCmd);
            };
        }

        private void menuOptionTitleMenu_Click(object sender, System.EventArgs e)
        {
            if (whichPlayer == "WMP") 
            {
                if (axWindowsMediaPlayer1.status.ToLower().Trim().IndexOf("playing") == 0) 
                {
                    WMPLib.IWMPDVD dvdCtl = axWindowsMediaPlayer1.dvd;
                    dvdCtl.titleMenu(); 
                }
            }else {
                if (playState != PlayState.Playing || dvdCtrl == null)
                    return;
                // Turn on the title menu
                IDvdCmd pCmd = null;
                // A failing HRESULT shows a message. The pending flag is set from cmdOption, the
                // field used by the chapter handlers, not from pCmd.
                int hr = dvdCtrl.ShowMenu(DvdMenuId.Title, DvdCmdFlags.Block | DvdCmdFlags.Flush, out pCmd);
                if (hr < 0) myMSG("Prohibited Operation", "Invalid Menu", false);
                if (cmdOption != null) // Track pending commands
                    pendingCmd = true;
            };
        }

        /// <summary>
        /// Works only while the DirectShow graph is Playing. It reads the current video stream's
        /// attributes and shows resolution, aspect, frame rate and compression in a message box.
        /// </summary>
        private void menuOptionVideoAttr_Click(object sender, System.EventArgs e)
        {
            if (playState != PlayState.Playing || dvdInfo == null)
                return;

            DvdVideoAttributes attr;

            // Get the video attributes of the current video stream
            dvdInfo.GetCurrentVideoAttributes(out attr);

            StringBuilder strSb = new StringBuilder(600);

            strSb.AppendFormat("Resolution  : {0} / {1}\r\n", attr.sourceResolutionX.ToString(), attr.sourceResolutionY.ToString());
            strSb.AppendFormat("Aspect      : {0} : {1}\r\n", attr.aspectX.ToString(), attr.aspectY.ToString());
            strSb.AppendFormat("Frame Rate  : {0}\r\n", attr.frameRate.ToString());
            strSb.AppendFormat("Compression : {0}\r\n", attr.compression.ToString());

            MessageBox.Show(this, strSb.ToString(), "GetCurrentVideoAttributes", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Rebuilds the graph from scratch, configures the navigator and the video window, then
        /// runs. pendingCmd is raised for the duration and the menu is refreshed before any work.
        /// Any exception shows a message, releases the graph and returns false.
        /// </summary>
        private bool FirstPlayDvd(string drivepath)
        {
            try
            {
                pendingCmd = true;
                UpdateMenu();

                // Setup the interfaces.
                CloseInterfaces();

                if (!GetInterfaces())
                    return false;

                // Setup DVD environment.
                // Set DVD option flags
                int hr = dvdCtrl.SetOption(DvdOptionFlag.HMSFTimeCodeEvents, true);
                DsError.ThrowExceptionForHR(hr);

                // ResetOnStop false keeps the navigator's position across Stop. CloseInterfaces
                // turns it back on before its own Stop.
                hr = dvdCtrl.SetOption(DvdOptionFlag.ResetOnStop, false);
                DsError.ThrowExceptionForHR(hr);

                // Have the graph signal event via window callbacks
                hr = mediaEvt.SetNotifyWindow(this.Handle, WM_DVD_EVENT, IntPtr.Zero);
                // Setup the video window
                hr = videoWin.put_Owner(this.Handle);
                DsError.ThrowExceptionForHR(hr);

                hr = videoWin.put_WindowStyle(WindowStyle.Child | WindowStyle.ClipSiblings | WindowStyle.ClipChildren);
                DsError.ThrowExceptionForHR(hr);

                ResizeVideoWindow();

                hr = dvdCtrl.SetDVDDirectory(drivepath);
                DsError.ThrowExceptionForHR(hr);

                // Start playback.
                hr = mediaCtrl.Run();
                DsError.ThrowExceptionForHR(hr);

                // After Run, mouse and keyboard messages over the video window are forwarded to
                // this form.
                hr = videoWin.put_MessageDrain(this.Handle);
                DsError.ThrowExceptionForHR(hr);

                playState = PlayState.Playing;

                pendingCmd = false;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Could not start DVD\r\n" + ex.Message, "DVDPlayer.NET", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                CloseInterfaces();
                return false;
            }
        }

        /// <summary>
        /// Places the video window over pictureBox1. The offset adds the picture box's location to
        /// those of its two enclosing group boxes, giving coordinates in the form's client area.
        /// For example, (5,10) + (20,30) + (100,200) gives (125,240). DisplayRectangle starts at
        /// 0,0, so Right and Bottom act as width and height.
        /// </summary>
        private void ResizeVideoWindow()
        {
            if (videoWin == null)
                return;

            // Position the video window in the upper left corner of the window.
            Rectangle rect = pictureBox1.DisplayRectangle;
            int hr = videoWin.SetWindowPosition(pictureBox1.Location.X+groupBox2.Location.X+groupBox8.Location.X, 
                                                pictureBox1.Location.Y+groupBox2.Location.Y+groupBox8.Location.Y,
                                                rect.Right, rect.Bottom);
        }

        /// <summary>
        /// The frame-step interface is taken from the graph itself. CanStep(0, null) must return
        /// exactly 0; any other result, including a success code other than 0, clears videoStep.
        /// </summary>
        private bool GetFrameStepInterface()
        {
            videoStep = graphBuilder as IVideoFrameStep;
            if (videoStep == null)
                return false;

            // Check if this decoder can step
            int hr = videoStep.CanStep(0, null);
            if (hr != 0)
            {
                videoStep = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stops and detaches the graph in order: navigator reset, Stop, event window, video
        /// window, pending command, then the COM objects. Any exception ends the teardown without a
        /// message. When it completes, playState is Init, so the next Play goes through
        /// FirstPlayDvd.
        /// </summary>
        private void CloseInterfaces()
        {
            try
            {
                int hr;

                if (dvdCtrl != null)
                {
                    hr = dvdCtrl.SetOption(DvdOptionFlag.ResetOnStop, true);
                }
                if (mediaCtrl != null)
                {
                    hr = mediaCtrl.Stop();
                    mediaCtrl = null;
                }
                playState = PlayState.Stopped;

                // Relinquish ownership (IMPORTANT!) after hiding video window
                if (mediaEvt != null)
                {
                    // Detaching the notify window stops WM_DVD_EVENT posts to a form whose graph
                    // is gone.
                    hr = mediaEvt.SetNotifyWindow(IntPtr.Zero, WM_DVD_EVENT, IntPtr.Zero);
                    mediaEvt = null;
                }

                if (videoWin != null)
                {
                    // The video window is hidden and then has its message drain and owner cleared,
                    // so it no longer refers to this form's handle.
                    hr = videoWin.put_Visible(OABool.False);
                    hr = videoWin.put_MessageDrain(IntPtr.Zero);
                    hr = videoWin.put_Owner(IntPtr.Zero);
                    videoWin = null;
                }

                videoStep = null;

                if (cmdOption != null)
                {
                    Marshal.ReleaseComObject(cmdOption); 
                    cmdOption = null;
                }
                pendingCmd = false;

                if (graphBuilder != null)
                {
                    Marshal.ReleaseComObject(graphBuilder); 
                    graphBuilder = null;
                }
                // dvdCtrl is only nulled here, while dvdInfo and dvdGraph are released through
                // Marshal.ReleaseComObject.
                dvdCtrl = null;

                if (dvdInfo != null)
                {
                    Marshal.ReleaseComObject(dvdInfo); 
                    dvdInfo = null;
                }
                if (dvdGraph != null)
                {
                    Marshal.ReleaseComObject(dvdGraph); 
                    dvdGraph = null;
                }
                playState = PlayState.Init;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Flips the video window between full screen and windowed. fullScreen is updated only when
        /// the switch returns a success HRESULT. Returning to windowed also makes the form topmost
        /// and repaints it.
        /// </summary>
        private void ToggleFullScreen()
        {
            if (videoWin == null)
                return;

            OABool lMode;

            // Read current state
            int hr = videoWin.get_FullScreenMode(out lMode);
            if (lMode == OABool.False)
            {
                // Switch to full-screen mode
                hr = videoWin.put_FullScreenMode(OABool.True);
                if( hr >= 0 )
                {
                    // Save current mode
                    fullScreen = true;
                }
            }
            else
            {
                // Switch back to windowed mode
                hr = videoWin.put_FullScreenMode(OABool.False);
                if( hr >= 0 )
                {
                    // Save current mode
                    fullScreen = false;
                }
                TopMost = true;
                this.Refresh();
            }
        }

        /// <summary>
        /// WM_DVD_EVENT is consumed here and never passed to the base handler. It is handled only
        /// while mediaEvt exists, so messages that arrive after CloseInterfaces are ignored.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_DVD_EVENT)
            {
                // DVD event notification
                if (mediaEvt != null)
                    OnDvdEvent();
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Drains every queued graph event with a zero timeout. GetEvent fails once the queue is
        /// empty, which ends the loop. Each event's parameters are freed after handling, and a
        /// nonzero result from FreeEventParams also stops the loop.
        /// </summary>
        private void OnDvdEvent()
        {
            IntPtr p1, p2;

            int hr = 0;
            do
            {
                EventCode evCode;
                hr = mediaEvt.GetEvent(out evCode, out p1, out p2, 0);
                if (hr < 0)
                    break;

                switch (evCode)
                {
                    case EventCode.DvdCurrentHmsfTime:
                        // The time code is packed into p1's four bytes. On a little-endian
                        // machine, p1 = 0x1E0F0201 gives 1 hour, 2 minutes, 15 seconds and 30
                        // frames.
                        byte[] arr = BitConverter.GetBytes(p1.ToInt32());
                        currnTime.bHours = arr[0];
                        currnTime.bMinutes = arr[1];
                        currnTime.bSeconds = arr[2];
                        currnTime.bFrames = arr[3];
                        UpdateFrameCaption();
                        break;
                    case EventCode.DvdChapterStart:
                        currnChapter = p1.ToInt32();
                        UpdateFrameCaption();
                        break;
                    case EventCode.DvdTitleChange:
                        currnTitle = p1.ToInt32();
                        UpdateFrameCaption();
                        break;
                    case EventCode.DvdDomainChange:
                        currnDomain = (DvdDomain)(int)p1;
                        UpdateFrameCaption();
                        break;
                    case EventCode.DvdCmdStart:
                        break;
                    case EventCode.DvdCmdEnd:
                        OnCmdComplete(p1, p2);
                        break;
                    case EventCode.DvdStillOn:
                        // A zero p1 on a still is treated as a menu with buttons; any other value
                        // marks a plain still.
                        if (p1 == IntPtr.Zero)
                        {
                            menuMode = MenuMode.Buttons;
                        }
                        else
                        {
                            menuMode = MenuMode.Still;
                        }
                        break;
                    case EventCode.DvdStillOff:
                        // StillOff clears the mode only if it was a plain still, so a button menu
                        // keeps its Buttons mode.
                        if (menuMode == MenuMode.Still)
                        {
                            menuMode = MenuMode.No;
                        }
                        break;
                    case EventCode.DvdButtonChange:
                        // p1 holds the button count; any positive count means a button menu is
                        // showing.
                        if (p1.ToInt32() > 0)
                        {
                            menuMode = MenuMode.Buttons;
                        }
                        else
                        {
                            menuMode = MenuMode.No;
                        }
                        break;
                    case EventCode.DvdNoFpPgc:
                        //automatically loops to 1
                        if (dvdCtrl != null)
                        {
                            IDvdCmd pCmd;
                            // When the disc has no first-play program chain, playback jumps to
                            // title 1. Its HRESULT in hr is overwritten by FreeEventParams below.
                            hr = dvdCtrl.PlayTitle(1, DvdCmdFlags.None, out pCmd);
                        }
                        break;
                    case EventCode.DvdAudioStreamChange:
                        break;
                    case EventCode.DvdSubPicictureStreamChange:
                        break;
                    case EventCode.DvdAngleChange:
                        break;
                    case EventCode.DvdValidUopsChange:
                        //p1 is UOP change status bit mask
                        break;
                    case EventCode.DvdDiscEjected:
                        break;
                    case EventCode.DvdDiscInserted:
                        break;
                }
                // Event parameters must be freed after every GetEvent; the result also decides
                // whether the loop goes on.
                hr = mediaEvt.FreeEventParams(evCode, p1, p2);
            } while (hr == 0);
        }
    }
}
