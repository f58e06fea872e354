/*
 * Scans the disc in the drive chosen in comboBox1 and fills the form and the shared discinfo
 * record from what it finds. goscan_core first clears every feature checkbox and text field,
 * closes any open disc and zeroes featureruntime. It then checks that the drive is ready, lets
 * DeterminDisc classify it, and lists the drive's folders and files for LookForFeaturesOnDisc. For
 * a DVD it opens the DirectShow DVD interfaces and writes the disc ID, regions and header text;
 * unless IfOldScan is set, it walks every program chain parsed from the IFO files, adding one tree
 * node per valid title and appending that title's audio and subpicture streams to discinfo. For a
 * Blu-ray it finds the title and disc ID, loads each playlist through LoadPlaylist and reloads the
 * feature playlist. Outside debugging a Windows Media Player pass can then add DVD metadata; after
 * that the runtime is computed, plugin mode builds a currency map, and BuildDVD turns the result
 * into a new DVD object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DirectShowLib.Dvd;
using DVDInfo;
using System.Threading;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using WMPLib;
using AlreTro;


namespace DVDInfo
{
    public partial class DVDInfo : System.Windows.Forms.Form
    {
        #region Variables and Declarations

        #region ButtonControl
        /// <summary>
        /// Runs one full scan of the selected drive. IfOldScan true skips the per-title IFO walk
        /// for DVDs; sender and e are only passed on to menuFileCloseDVD_Click and
        /// computeRunTime_Click. The method returns early, leaving the form in its cleared state,
        /// when the user cancels the notice, when the drive is not ready, or when the DVD
        /// interfaces cannot be built.
        /// </summary>
        private void goscan_core(bool IfOldScan, object sender, EventArgs e)
        {
            // check any process running
            Process[] procs1 = Process.GetProcessesByName("AnyDVDtray");
            // Processes are matched by name without the .exe extension; the two array lengths are
            // added, so a total of zero means neither companion program is running.
            Process[] procs2 = Process.GetProcessesByName("DVDFabPasskey");
            if (procs1.Length + procs2.Length == 0)
            {
                // Cancel ends the scan before anything on the form is reset, while OK carries on
                // without the companion program.
                DialogResult result1 = MessageBox.Show("AlreTro Works Best if either AnyDVD or DVDFab Passkey is Running.", "Notice - companion program missing.", MessageBoxButtons.OKCancel);
                if (result1 == System.Windows.Forms.DialogResult.Cancel)
                    return;
            }

            // start function
            currentprofile.Text = "";
            // reset checkboxes
            ft_bonus.Checked = false;
            ft_closedcaptioned.Checked = false;
            ft_commentary.Checked = false;
            ft_deleted.Checked = false;
            ft_digitalcopy.Checked = false;
            ft_dvdromcontent.Checked = false;
            ft_featurettes.Checked = false;
            ft_gallery.Checked = false;
            ft_games.Checked = false;
            ft_interviews.Checked = false;
            ft_multiangle.Checked = false;
            ft_musicvideos.Checked = false;
            ft_outtakes.Checked = false;
            ft_pictureinpicture.Checked = false;
            ft_prodnotesbios.Checked = false;
            ft_scenecaccess.Checked = false;
            ft_storyboard.Checked = false;
            ft_THX.Checked = false;
            ft_trailers.Checked = false;
            // reset other features
            otherfeatures.Text = "";
            // reset text fields
            author.Text = "";
            genre.Text = "";
            director.Text = "";
            mediaCo.Text = "";
            releasedate.Text = "";
            // reset scdn choices
            combo_aspect.SelectedItem = combo_aspect.Items[0];

            // close disc
            menuFileCloseDVD_Click(sender, e);
            // reset MaxRuntime
            featureruntime.hours = 0;
            // All three parts of featureruntime must start at zero, because PickMaxRuntime and the
            // Blu-ray branch read it as the longest runtime found so far; a leftover value would
            // carry a previous disc's feature into this scan.
            featureruntime.minutes = 0;
            featureruntime.seconds = 0;
            // STEP 1: Identified Selected Drive
            String drivestr = comboBox1.Items[comboBox1.SelectedIndex].ToString().Split('(')[0];

            // STEP 2: Verify Drive is Ready
            System.IO.DriveInfo di1 = new DriveInfo(drivestr.Trim());
            // drivestr is the combo entry text up to its first '('. Only a trimmed copy goes to
            // DriveInfo, while the untrimmed drivestr is used to build diskdir. A drive that is
            // not ready ends the scan here, with the form already cleared.
            if (!di1.IsReady) return;

            // STEP 3: Initialize variables
            discinfo = new DiscInfo();
            // A fresh DiscInfo and an empty tree are required, because later steps append to
            // discinfo's track arrays and address top-level tree nodes by position.
            treeView1.Nodes.Clear();
            // diskdir points at the DVD VIDEO_TS folder by default. The Blu-ray branch replaces it
            // with BDMV, and the debug dialog can replace it with any folder the user picks.
            diskdir = drivestr + "VIDEO_TS\\";
            // DeterminDisc reads the drive and sets disctype, which picks the branch of the switch
            // below.
            DeterminDisc(di1);

            ArrayList Dirs = new ArrayList(); 
            ArrayList Files = new ArrayList();
            // If the drive is no longer ready here, both lists stay empty and the feature lookup
            // sees no files at all.
            if (di1.IsReady)
            {
                // Folders matching "*." come only from the root, while files are gathered from
                // every folder on the disc. Both lists are handed to LookForFeaturesOnDisc in the
                // DVD and Blu-ray branches.
                Dirs.AddRange(Directory.GetDirectories(di1.RootDirectory.Name, "*."));
                Files.AddRange(Directory.GetFiles(di1.RootDirectory.Name, "*.*", SearchOption.AllDirectories));
            }

            // Feature flags on discinfo are cleared before the disc-specific passes set them.
            ClearFeatures(ref discinfo);

            // STEP 4A: Parse DVD
            #region DVD disk
            switch (disctype)
            {
                case VideoDiscType.DVD:
                    // These attribute holders are class fields shared with the calls below;
                    // creating them again discards anything left over from an earlier scan.
                    dcaps = new DvdDecoderCaps();
                    Title = new DvdTitleAttributes();
                    DVDMenu = new DvdMenuAttributes();
                    tcflags = DvdTimeCodeFlags.None;
                    totaltime = new DvdHMSFTimeCode();
                    audioatr = new DvdAudioAttributes();

                    // DVD results are shown in treeView1, so the Blu-ray list views are hidden and
                    // the tree and its two buttons are shown.
                    listViewPlaylistFiles.Visible = false;
                    listViewStreamFiles.Visible = false;
                    listViewStreams.Visible = false;
                    treeView1.Visible = true;
                    button2.Visible = true;
                    button3.Visible = true;

                    // create player
                    CloseInterfaces();

                    progressBar1.Minimum = 0;
                    progressBar1.Value = 0;

                    // CloseInterfaces runs first so that no earlier DVD graph stays open.
                    // GetInterfaces then provides the dvdCtrl and dvdInfo objects used below; when
                    // it fails, the else branch logs an error and returns.
                    if (GetInterfaces())
                    {
                        // The -1 values mark fields that have not been read yet; the info calls
                        // below overwrite them.
                        discID = -1;
                        NumOfLanguages = -1;
                        NumOfVolumes = -1;
                        NumOfTitles = -1;
                        Volume = -1;
                        Side = DvdDiscSide.SideA;
                        #region debug
                        // In debugging mode a folder dialog lets a VIDEO_TS folder on another
                        // drive be used instead of the disc. Cancelling the dialog leaves
                        // SelectedPath empty, so diskdir keeps its value.
                        if (Debugging)
                        {
                            FolderBrowserDialog foldersel = new FolderBrowserDialog();
                            foldersel.RootFolder = Environment.SpecialFolder.DesktopDirectory;
                            foldersel.ShowDialog();
                            if (foldersel.SelectedPath != "") diskdir = foldersel.SelectedPath + "\\";
                        }
                        #endregion
                        // The navigator has to be pointed at diskdir before the info calls,
                        // because they read from the disc it has loaded.
                        dvdCtrl.SetDVDDirectory(diskdir);
                        dvdInfo.GetDiscID(diskdir, out discID);
                        // The {0,10:X} format writes the ID in hexadecimal, right-aligned in ten
                        // characters; for example, 0x1A2B becomes six spaces followed by 1A2B.
                        discinfo.discID = string.Format("{0,10:X}", discID);

                        // get number of volumes
                        dvdInfo.GetDVDVolumeInfo(out NumOfVolumes, out Volume, out Side, out NumOfTitles);
                        // Side in this header line was just filled in by GetDVDVolumeInfo.
                        richTextBox1.Text += "DiscID = " + string.Format("{0,10:X}", discID) + ": " + Side.ToString() + "\r\n";
                        richTextBox1.Text += "Disc Label = " + di1.VolumeLabel + "\r\n";

                        // Regions
                        dvdInfo.GetVMGAttributes(ref DVDMenu);
                        // A false fCompatibleRegion flag marks that region as playable: it adds
                        // the region number to regionList and sets the matching regionN to true.
                        // Every number after region 1 carries a leading comma, so if only the
                        // flags for regions 2 and 4 are false, the list is ",2,4".
                        var regionList = "";
                        regionList += (DVDMenu.fCompatibleRegion[0]) ? "" : "1";
                        discinfo.regions.region1 = !DVDMenu.fCompatibleRegion[0];
                        regionList += (DVDMenu.fCompatibleRegion[1]) ? "" : ",2";
                        discinfo.regions.region2 = !DVDMenu.fCompatibleRegion[1];
                        regionList += (DVDMenu.fCompatibleRegion[2]) ? "" : ",3";
                        discinfo.regions.region3 = !DVDMenu.fCompatibleRegion[2];
                        regionList += (DVDMenu.fCompatibleRegion[3]) ? "" : ",4";
                        discinfo.regions.region4 = !DVDMenu.fCompatibleRegion[3];
                        regionList += (DVDMenu.fCompatibleRegion[4]) ? "" : ",5";
                        discinfo.regions.region5 = !DVDMenu.fCompatibleRegion[4];
                        regionList += (DVDMenu.fCompatibleRegion[5]) ? "" : ",6";
                        discinfo.regions.region6 = !DVDMenu.fCompatibleRegion[5];
                        regionList += (DVDMenu.fCompatibleRegion[6]) ? "" : ",7";
                        discinfo.regions.region7 = !DVDMenu.fCompatibleRegion[6];
                        regionList += (DVDMenu.fCompatibleRegion[7]) ? "" : ",8";
                        discinfo.regions.region8 = !DVDMenu.fCompatibleRegion[7];

                        // The empty case must be handled first, because Substring(0, 1) on an
                        // empty string would throw. After that, a leading comma is removed, so
                        // ",2,4" becomes "2,4"; "None." and lists starting with 1 are left as they
                        // are.
                        if (regionList == "") regionList = "None.";
                        if (regionList.Substring(0, 1) == ",") regionList = regionList.Substring(1);
                        richTextBox1.Text += "Disc Regions: [ " + regionList + " ]\r\n";
                        // end of regions

                        richTextBox1.Text += "Number Of Volumes = " + NumOfVolumes + " ," + "Number Of Titles = " + NumOfTitles + ".\r\n";
                        richTextBox1.Text += "(Note: This number might not match the tree count.)\r\n";

                        dvdInfo.GetDecoderCaps(ref dcaps);
                        dvdInfo.GetDefaultMenuLanguage(ref defaultmenulanguage);
                        dvdInfo.GetDefaultAudioLanguage(ref defaultaudiolanguage, ref audioext);
                        dvdInfo.GetDefaultSubpictureLanguage(ref defaultsublanguage, ref subpictureext);
                        dvdInfo.GetDVDTextNumberOfLanguages(out NumOfLanguages);

                        // total angles not working on SCD
                        dvdInfo.GetCurrentAngle(out totalangles, out currentangle);

                        #region Header Stuff
                        int[] threecharextlang = new int[NumOfLanguages];

                        for (int i = 0; i < NumOfLanguages; i++)
                        {
                            int textvolnum = 0;
                            int langcode = 0;
                            DvdTextCharSet charset = DvdTextCharSet.CharSet_ISO8859_1;

                            dvdInfo.GetDVDTextLanguageInfo(i, out textvolnum, out langcode, out charset);
                            culture = new System.Globalization.CultureInfo(langcode);

                            for (int j = 0; j < textvolnum; j++)
                            {
                                int size = 0;
                                DvdTextStringType type = DvdTextStringType.DVD_General_Name;
                                // The first call passes a null buffer and reports the string's
                                // size in size, which then sets the capacity of the StringBuilder
                                // used in the second call.
                                dvdInfo.GetDVDTextStringAsNative(i, j, null, 256, out size, out type);

                                StringBuilder sc = new StringBuilder(size);

                                dvdInfo.GetDVDTextStringAsNative(i, j, sc, 256, out size, out type);
                            }
                        }

                        // add stuff to Special Features tree
                        discinfo.features.FEATURE_MultiAngle = (totalangles > 1);
                        #endregion
                        // LookForFeaturesOnDisc sets further feature flags from the file and
                        // folder lists, after the multi-angle flag has been set from the angle
                        // count that GetCurrentAngle returned.
                        LookForFeaturesOnDisc(ref discinfo, Files, Dirs);

                        // With IfOldScan true, the chain walk is skipped: no title nodes are
                        // added, no tracks are appended, and featureTitle is not applied to the
                        // tree.
                        if (IfOldScan)
                        {
                        }
                        else // OK time to get hard
                        {
                            // GetProgramChainsFromIFOs reads the IFO files under diskdir and fills
                            // the static Allchains array that the loop walks; the loop treats null
                            // entries as absent chains.
                            DvdNavigatorCrm.DvdTitleSet.GetProgramChainsFromIFOs(diskdir);

                            progressBar1.Value = 0;
                            // titleNumber counts from 1, and it counts only accepted
                            // chains, so it falls behind j whenever a chain is null or
                            // has an empty or invalid time. It is used both as the DVD title
                            // number and, minus one, as the tree node index. That only works
                            // because the tree was cleared and each accepted chain adds exactly
                            // one top-level node.
                            int titleNumber = 1;
                            // The bar runs from 0 to the number of chains, with the value set to j
                            // at the start of each pass.
                            progressBar1.Maximum = DvdNavigatorCrm.DvdTitleSet.Allchains.Length;
                            // cycle to update the tree
                            for (int j = 0; j < DvdNavigatorCrm.DvdTitleSet.Allchains.Length; j++)
                            {
                                progressBar1.Value = j;
                                totaltime = new DvdHMSFTimeCode();
                                totaltime.bFrames = 0;
                                totaltime.bHours = 0;
                                totaltime.bMinutes = 0;
                                totaltime.bSeconds = 0;
                                int framerateinfo = 0;
                                dvdCtrl.SetOption(DvdOptionFlag.HMSFTimeCodeEvents, true);

                                if (DvdNavigatorCrm.DvdTitleSet.Allchains[j] != null)
                                {
                                    ParseIFO.DVD_Time_Type playbacktime = DvdNavigatorCrm.DvdTitleSet.Allchains[j].PlayBackTime;
                                    // A chain whose time is all zero is passed over without a log
                                    // entry. Any other time must have hours under 24 and minutes
                                    // and seconds under 60; otherwise the else branch logs it as
                                    // skipped. For example, 0:00:00 is ignored silently, while
                                    // 1:75:00 is logged.
                                    if (((playbacktime.hours == 0) &
                                        (playbacktime.minutes == 0) &
                                        (playbacktime.seconds == 0)) == false)
                                    {
                                        if ((playbacktime.hours < 24) &
                                        (playbacktime.minutes < 60) &
                                        (playbacktime.seconds < 60))
                                        {
                                            // featureruntime is passed by reference, so
                                            // PickMaxRuntime can compare this chain's time against
                                            // the longest found so far, together with the title
                                            // number it receives.
                                            PickMaxRuntime(playbacktime, titleNumber, ref featureruntime);
                                            // The node key "Title n" lets the lines below find
                                            // this node by name, and the node text adds the
                                            // playback time in brackets.
                                            treeView1.Nodes.Add("Title " + titleNumber, "Title " + titleNumber + " (" +
                                                DvdNavigatorCrm.DvdTitleSet.Allchains[j].PlayBackTimeToString(ref playbacktime) + ")");
                                            // The Tag holds a two-element array: the playback time
                                            // and the Title attributes object.
                                            treeView1.Nodes[titleNumber - 1].Tag = new object[2] { playbacktime, Title };

                                            // Title is reset before GetTitleAttributes, with
                                            // ten-entry arrays for the multichannel and subpicture
                                            // attributes, so that counts and streams from the
                                            // previous title do not carry over into this one.
                                            NumOfChapters = -1;
                                            Title.AppMode = DvdTitleAppMode.NotSpecified;
                                            Title.VideoAttributes = new DvdVideoAttributes();
                                            Title.MultichannelAudioAttributes = new DvdMultichannelAudioAttributes[10];
                                            Title.SubpictureAttributes = new DvdSubpictureAttributes[10];
                                            Title.ulNumberOfAudioStreams = 0;
                                            Title.ulNumberOfSubpictureStreams = 0;
                                            dvdInfo.GetTitleAttributes(titleNumber, out DVDMenu, Title);
                                            dvdInfo.GetNumberOfChapters(titleNumber, out NumOfChapters);

                                            var allsprm = new SPRMArray();
                                            dvdInfo.GetAllSPRMs(ref allsprm);

                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("Number of Chapters = " + NumOfChapters);
                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("App Mode = " + Title.AppMode.ToString());
                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("Aspect Ratio = " + Title.VideoAttributes.aspectX.ToString() + ":" + Title.VideoAttributes.aspectY.ToString());
                                            // The ratio is computed only when aspectY is positive,
                                            // which avoids dividing by zero; for example, 16 and 9
                                            // give "1.78". Each accepted title overwrites it, so
                                            // discinfo keeps the value from the last title that
                                            // had a positive aspectY.
                                            if (Title.VideoAttributes.aspectY > 0)
                                            {
                                                discinfo.ApectRatio = ((double)Title.VideoAttributes.aspectX / Title.VideoAttributes.aspectY).ToString("0.00");
                                                discinfo.FormatColor = 0;
                                            }

                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("Compression = " + Title.VideoAttributes.compression.ToString());
                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("Resolution (X:Y) = " + Title.VideoAttributes.sourceResolutionX.ToString() + ":" + Title.VideoAttributes.sourceResolutionY.ToString());
                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("LetterBox Permitted = " + Title.VideoAttributes.letterboxPermitted.ToString());
                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("Pan&Scan Permitted = " + Title.VideoAttributes.panscanPermitted.ToString());
                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("Source LetterBoxed = " + Title.VideoAttributes.isSourceLetterboxed.ToString());
                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("Film Mode = " + Title.VideoAttributes.isFilmMode.ToString());
                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("Frame Height = " + Title.VideoAttributes.frameHeight.ToString());
                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("Frame Rate = " + Title.VideoAttributes.frameRate.ToString());
                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("Number of Angles = " + totalangles.ToString());

                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("Number of Audio Streams = " + Title.ulNumberOfAudioStreams.ToString());
                                            // sound track
                                            bool TitleHasDolbyDigital6_1 = true;
                                            // The track array is grown by copying. The existing
                                            // tracks, plus one null slot per stream of this title,
                                            // are gathered in an ArrayList and copied into a new
                                            // array of the combined length. With 3 stored tracks
                                            // and 2 new streams, baseAudioTrack is 3 and slots 3
                                            // and 4 are filled below.
                                            int baseAudioTrack = discinfo.audio.tracks.Length;
                                            ArrayList temparray = new ArrayList();
                                            temparray.AddRange(discinfo.audio.tracks);
                                            temparray.AddRange(new Track[Title.ulNumberOfAudioStreams]);
                                            discinfo.audio.tracks = new Track[discinfo.audio.tracks.Length + Title.ulNumberOfAudioStreams];
                                            temparray.CopyTo(discinfo.audio.tracks, 0);
                                            for (int k = 0; (k < Title.ulNumberOfAudioStreams); k++)
                                            {
                                                discinfo.audio.tracks[baseAudioTrack + k] = new Track();
                                                discinfo.audio.tracks[baseAudioTrack + k].TitleRef = titleNumber;

                                                // A language of 0 means none is set; otherwise the
                                                // value is passed to CultureInfo as a culture
                                                // identifier, and an identifier it does not know
                                                // throws, which ends the scan.
                                                if (Title.AudioAttributes[k].Language == 0)
                                                    discinfo.audio.tracks[baseAudioTrack + k].Country = "none";
                                                else
                                                {
                                                    culture = new System.Globalization.CultureInfo(Title.AudioAttributes[k].Language);
                                                    // A VisuallyImpaired extension replaces the language
                                                    // name with a descriptive-audio label; every other
                                                    // extension stores the culture's English name.
                                                    switch (Title.AudioAttributes[k].LanguageExtension.ToString().ToLower())
                                                    {
                                                        case "visuallyimpaired":
                                                            discinfo.audio.tracks[baseAudioTrack + k].Country = "Audio<>Descriptive";
                                                            break;
                                                        default:
                                                            discinfo.audio.tracks[baseAudioTrack + k].Country = culture.EnglishName;
                                                            break;
                                                    }
                                                }

                                                // Format labels come from the enum text: AC3 becomes
                                                // Dolby Digital, or Dolby Digital EX with six
                                                // channels, and DTS with six channels becomes DTS
                                                // ES. Every other format keeps its enum name.
                                                var atrackformat = Title.AudioAttributes[k].AudioFormat.ToString();
                                                if (atrackformat == "AC3")
                                                {
                                                    atrackformat = "Dolby Digital";
                                                    if (Title.AudioAttributes[k].bNumberOfChannels == 6)
                                                    {
                                                        atrackformat = "Dolby Digital EX";
                                                    }
                                                }
                                                if (atrackformat == "DTS")
                                                {
                                                    if (Title.AudioAttributes[k].bNumberOfChannels == 6)
                                                    {
                                                        atrackformat = "DTS ES";
                                                    }
                                                }

                                                discinfo.audio.tracks[baseAudioTrack + k].Format = atrackformat;
                                                // Each stream gets a child node keyed "Audio Stream
                                                // n", with n counting from 1 within each title, so
                                                // the following lines can reach it by key.
                                                treeView1.Nodes["Title " + titleNumber].Nodes.Add("Audio Stream " + (k + 1).ToString(),
                                                    "Audio Stream " + (k + 1).ToString());
                                                
                                                // "none" is tested again here because culture still
                                                // holds the culture of an earlier stream when this
                                                // stream's language is 0.
                                                treeView1.Nodes["Title " + titleNumber].Nodes["Audio Stream " + (k + 1).ToString()].Nodes.Add(
                                                    "Language = " + (Title.AudioAttributes[k].Language == 0 ? "none" : culture.EnglishName));
                                                treeView1.Nodes["Title " + titleNumber].Nodes["Audio Stream " + (k + 1).ToString()].Nodes.Add(
                                                    "Extention = " + Title.AudioAttributes[k].LanguageExtension.ToString());


                                                treeView1.Nodes["Title " + titleNumber].Nodes["Audio Stream " + (k + 1).ToString()].Nodes.Add(
                                                    "Audio Format = " + Title.AudioAttributes[k].AudioFormat.ToString());

                                                treeView1.Nodes["Title " + titleNumber].Nodes["Audio Stream " + (k + 1).ToString()].Nodes.Add(
                                                    "Quantization = " + Title.AudioAttributes[k].bQuantization.ToString());

                                                treeView1.Nodes["Title " + titleNumber].Nodes["Audio Stream " + (k + 1).ToString()].Nodes.Add(
                                                    "Frequency = " + Title.AudioAttributes[k].dwFrequency.ToString());


                                                treeView1.Nodes["Title " + titleNumber].Nodes["Audio Stream " + (k + 1).ToString()].Nodes.Add(
                                                    "Number of Channels = " + Title.AudioAttributes[k].bNumberOfChannels.ToString());

                                                // Each channel gets a node keyed "Channel l",
                                                // counting from 0, which holds that channel's
                                                // speaker position and mix flags from
                                                // MultichannelAudioAttributes[k]. A stream reporting
                                                // zero channels gets no channel nodes and no Channel
                                                // label.
                                                for (int l = 0; (l < Title.AudioAttributes[k].bNumberOfChannels); l++)
                                                {
                                                    treeView1.Nodes["Title " + titleNumber].Nodes["Audio Stream " + (k + 1).ToString()].Nodes.Add(
                                                        "Channel " + l.ToString(), "Channel " + l.ToString());


                                                    treeView1.Nodes["Title " + titleNumber].Nodes["Audio Stream " + (k + 1).ToString()].Nodes["Channel " + l.ToString()].Nodes.Add("Speaker Position: "
                                                        + Title.MultichannelAudioAttributes[k].Info[l].dwSpeakerPosition.ToString());

                                                    treeView1.Nodes["Title " + titleNumber].Nodes["Audio Stream " + (k + 1).ToString()].Nodes["Channel " + l.ToString()].Nodes.Add("Channel " + l.ToString() + ": Mix0InPhase: "
                                                        + Title.MultichannelAudioAttributes[k].Info[l].fMix0InPhase.ToString());

                                                    treeView1.Nodes["Title " + titleNumber].Nodes["Audio Stream " + (k + 1).ToString()].Nodes["Channel " + l.ToString()].Nodes.Add("Channel " + l.ToString() + ": Mix1InPhase: "
                                                        + Title.MultichannelAudioAttributes[k].Info[l].fMix1InPhase.ToString());

                                                    treeView1.Nodes["Title " + titleNumber].Nodes["Audio Stream " + (k + 1).ToString()].Nodes["Channel " + l.ToString()].Nodes.Add("Channel " + l.ToString() + ": MixTo0: "
                                                        + Title.MultichannelAudioAttributes[k].Info[l].fMixTo0.ToString());

                                                    treeView1.Nodes["Title " + titleNumber].Nodes["Audio Stream " + (k + 1).ToString()].Nodes["Channel " + l.ToString()].Nodes.Add("Channel " + l.ToString() + ": MixTo1: "
                                                        + Title.MultichannelAudioAttributes[k].Info[l].fMixTo1.ToString());



                                                    // The Channel label is rewritten on every pass, so
                                                    // the last channel that sets it decides the text.
                                                    // For six channels: no mix flag gives 6.1
                                                    // (Discrete); MixTo0 alone gives 6.1 (Discrete) for
                                                    // DTS ES and 5.1 (Matrixed 6.1) otherwise; MixTo1
                                                    // alone leaves the label unchanged; both flags give
                                                    // 6.0.
                                                    if (TitleHasDolbyDigital6_1)
                                                    {
                                                        if (Title.AudioAttributes[k].bNumberOfChannels == 6)
                                                        {
                                                            if (!Title.MultichannelAudioAttributes[k].Info[l].fMixTo0 &
                                                                (!Title.MultichannelAudioAttributes[k].Info[l].fMixTo1))
                                                                discinfo.audio.tracks[baseAudioTrack + k].Channel = Title.AudioAttributes[k].bNumberOfChannels.ToString() + ".1 (Discrete)";
                                                            else if ((Title.MultichannelAudioAttributes[k].Info[l].fMixTo0) &
                                                                     (!Title.MultichannelAudioAttributes[k].Info[l].fMixTo1))
                                                            {
                                                                if (atrackformat == "DTS ES")
                                                                    discinfo.audio.tracks[baseAudioTrack + k].Channel = Title.AudioAttributes[k].bNumberOfChannels.ToString() + ".1 (Discrete)";
                                                                else
                                                                    discinfo.audio.tracks[baseAudioTrack + k].Channel = (Title.AudioAttributes[k].bNumberOfChannels - 1).ToString() + ".1 (Matrixed 6.1)";
                                                            }
                                                            else if ((!Title.MultichannelAudioAttributes[k].Info[l].fMixTo0) &
                                                                     (Title.MultichannelAudioAttributes[k].Info[l].fMixTo1))
                                                            { }
                                                            else if ((Title.MultichannelAudioAttributes[k].Info[l].fMixTo0) &
                                                                    (Title.MultichannelAudioAttributes[k].Info[l].fMixTo1))
                                                                discinfo.audio.tracks[baseAudioTrack + k].Channel = Title.AudioAttributes[k].bNumberOfChannels.ToString() + ".0";
                                                        }
                                                        else if (Title.AudioAttributes[k].bNumberOfChannels == 2)
                                                            discinfo.audio.tracks[baseAudioTrack + k].Channel = "2-Channel Stereo";
                                                        else if (Title.AudioAttributes[k].bNumberOfChannels == 1)
                                                            discinfo.audio.tracks[baseAudioTrack + k].Channel = "Mono";
                                                        else
                                                        {
                                                            // For any other channel count n: no mix flag gives
                                                            // (n-1).1, MixTo0 alone gives (n-1).0, MixTo1 alone
                                                            // gives n.1, and both give n.0. For example, five
                                                            // channels with no flags read 4.1, while two
                                                            // channels and one channel were labelled above as
                                                            // stereo and mono.
                                                            if (!Title.MultichannelAudioAttributes[k].Info[l].fMixTo0 &
                                                                (!Title.MultichannelAudioAttributes[k].Info[l].fMixTo1))
                                                                discinfo.audio.tracks[baseAudioTrack + k].Channel = (Title.AudioAttributes[k].bNumberOfChannels - 1).ToString() + ".1";
                                                            else if (Title.MultichannelAudioAttributes[k].Info[l].fMixTo0 &
                                                                (!Title.MultichannelAudioAttributes[k].Info[l].fMixTo1))
                                                                discinfo.audio.tracks[baseAudioTrack + k].Channel = (Title.AudioAttributes[k].bNumberOfChannels - 1).ToString() + ".0";
                                                            else if (!Title.MultichannelAudioAttributes[k].Info[l].fMixTo0 &
                                                                (Title.MultichannelAudioAttributes[k].Info[l].fMixTo1))
                                                                discinfo.audio.tracks[baseAudioTrack + k].Channel = Title.AudioAttributes[k].bNumberOfChannels.ToString() + ".1";
                                                            else if (Title.MultichannelAudioAttributes[k].Info[l].fMixTo0 &
                                                                (Title.MultichannelAudioAttributes[k].Info[l].fMixTo1))
                                                                discinfo.audio.tracks[baseAudioTrack + k].Channel = Title.AudioAttributes[k].bNumberOfChannels.ToString() + ".0";
                                                        }
                                                    }
                                                }

                                                // end sound track
                                            } // end for k


                                            // Subtitle languages grow in the same way. The
                                            // placeholders are typed as Track but are null, and
                                            // ArrayList.CopyTo can only place them into the string
                                            // array because they are null.
                                            int baseSubTrack = discinfo.subtitles.languages.Length;
                                            temparray = new ArrayList();
                                            temparray.AddRange(discinfo.subtitles.languages);
                                            temparray.AddRange(new Track[Title.ulNumberOfSubpictureStreams]);
                                            discinfo.subtitles.languages = new string[discinfo.subtitles.languages.Length + Title.ulNumberOfSubpictureStreams];
                                            temparray.CopyTo(discinfo.subtitles.languages, 0);

                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("Number of SubPicture Streams = " + Title.ulNumberOfSubpictureStreams.ToString());
                                            for (int k = 0; (k < Title.ulNumberOfSubpictureStreams); k++)
                                            {
                                                treeView1.Nodes["Title " + titleNumber].Nodes.Add("SubPicture Stream " + (k + 1).ToString(),
                                                    "SubPicture Stream " + (k + 1).ToString());
                                                // A language of 0 shows as unspecified in the tree
                                                // and is stored as "none"; any other value stores
                                                // the culture's English name, both in the tree and
                                                // in discinfo.
                                                if (Title.SubpictureAttributes[k].Language == 0)
                                                {
                                                    treeView1.Nodes["Title " + titleNumber].Nodes["SubPicture Stream " + (k + 1).ToString()].Nodes.Add(
                                                        "Language = Unpsecified");
                                                    discinfo.subtitles.languages[baseSubTrack + k] = "none";
                                                }
                                                else
                                                {
                                                    culture = new System.Globalization.CultureInfo(Title.SubpictureAttributes[k].Language);
                                                    treeView1.Nodes["Title " + titleNumber].Nodes["SubPicture Stream " + (k + 1).ToString()].Nodes.Add(
                                                        "Language = " + culture.EnglishName);
                                                    discinfo.subtitles.languages[baseSubTrack + k] = culture.EnglishName;
                                                }

                                                treeView1.Nodes["Title " + titleNumber].Nodes["SubPicture Stream " + (k + 1).ToString()].Nodes.Add(
                                                   "Extention = " + Title.SubpictureAttributes[k].LanguageExtension.ToString());
                                            }

                                            // The IFO file name links the title node back to the
                                            // chain it was read from.
                                            treeView1.Nodes["Title " + titleNumber].Nodes.Add("IFO Filename = " + DvdNavigatorCrm.DvdTitleSet.Allchains[j].IFO_FileName);
                                            // DoEvents lets the form repaint and handle input
                                            // between titles during this long loop, so other event
                                            // handlers can run in the middle of the scan.
                                            Application.DoEvents();
                                            titleNumber++;
                                            // When an accepted title would become number 257, the
                                            // walk stops with an error message; the 256 titles
                                            // already added stay in the tree and in discinfo.
                                            if (titleNumber > 256)
                                            {
                                                myMSG("Something's wrong. Too many titles.", "Error Parsing IFOs", true);
                                                break;
                                            }
                                        } // if end
                                        else
                                        {
                                            // titleNumber is not advanced for a skipped chain, so
                                            // the next accepted chain takes the number shown in
                                            // this log line.
                                            putLog("Skipped Title " + titleNumber.ToString()
                                                + " found with invalid time. ("
                                                + DvdNavigatorCrm.DvdTitleSet.Allchains[j].PlayBackTimeToString(ref playbacktime) + ")");
                                        }
                                    }

                                }
                                // The bar is set to its maximum at the end of every pass, and the
                                // next pass sets it back to j.
                                progressBar1.Value = progressBar1.Maximum;
                            }
                            // Here featureTitle is a 1-based title number. Only a value between 1
                            // and the node count checks and selects a node; 0 or -1 selects
                            // nothing.
                            if ((featureTitle > 0) & (featureTitle <= treeView1.Nodes.Count))
                            {
                                treeView1.Nodes[featureTitle - 1].Checked = true;
                                treeView1.SelectedNode = treeView1.Nodes[featureTitle - 1];
                            }
                        }
                    }
                    else
                    {
                        // Without the interfaces the scan returns here, skipping the player pass,
                        // the runtime computation and BuildDVD.
                        richTextBox1.Text += "\r\nError: Interface code not working.\r\n";
                        if (!PluginMode) { Console.Write("Error."); }
                        progressBar1.Value = ParseIFO.mIFO_VTS_Array.Length;
                        return;
                    }
                    // The tree is collapsed so that only the title nodes show, and Dim2D is true
                    // unless the anaglyph flag has been set.
                    treeView1.CollapseAll();
                    discinfo.video.Dim2D = !(discinfo.video.Dim3DAnaglyph);
                    break;
                #endregion
                // Blu-ray results are shown in the three list views, so the tree, its buttons and
                // the player switch are hidden.
                case VideoDiscType.Bluray:
                    listViewPlaylistFiles.Visible = true;
                    listViewStreamFiles.Visible = true;
                    listViewStreams.Visible = true;
                    treeView1.Visible = false;
                    button2.Visible = false;
                    button3.Visible = false;
                    playerSwitch.Visible = false;
                    // find disc id
                    discID = -1;
                    diskdir = drivestr + "BDMV\\";
                    // get discID from file
                    CloseInterfaces();
                    // FindTitle may fill MainTitle from the drive, and FindDiscID works on discID,
                    // where the -1 set just above marks that no ID has been found.
                    FindTitle(ref discinfo.MainTitle, drivestr);
                    FindDiscID(ref discID, drivestr);
                    // The ID text is the one FindDiscID found, formatted as for a DVD, or else the
                    // plugin-mode drive lookup's; it stays empty when neither succeeds.
                    discinfo.discID = "";
                    // The ID text is left empty unless an ID was found. When discID is still -1,
                    // only plugin mode tries the drive lookup, and its text is kept only when
                    // thisSuccess comes back true.
                    if (discID == -1)
                    {
                        if (PluginMode)
                        {
                            bool isSuccess = false;
                            bool thisSuccess = true;
                            var result = DVDProAPI.GetDiscIDFromDrive(drivestr, out thisSuccess, out isSuccess);
                            if (thisSuccess)
                            {
                                Side = DvdDiscSide.SideA;
                                discinfo.discID = result;
                            }
                        }
                    }
                    else
                        discinfo.discID = string.Format("{0,10:X}", discID);
                    // In this branch featureTitle is a 0-based index into the playlist items;
                    // while it stays -1, no feature playlist is picked.
                    featureTitle = -1;
                    // initialize
                    progressBar1.Value = 0;
                    progressBar1.Style = ProgressBarStyle.Continuous;
                    progressBar1.Maximum = 100;
                    InitBDROM(diskdir);
                    // The feature clip name and the largest clip size are cleared after InitBDROM
                    // and before the playlist pass below.
                    BDFeatureM2TS = "";
                    maxClipSize = 0;
                    listViewPlaylistFiles.MultiSelect = false;
                    // The selection handler is detached so that selecting items from code does not
                    // fire it. Each item is selected in turn, with MultiSelect off so that only
                    // one is selected, and LoadPlaylist is called directly; the handler is
                    // reattached after the feature is loaded.
                    listViewPlaylistFiles.SelectedIndexChanged -= new EventHandler(listViewPlaylistFiles_SelectedIndexChanged);

                    foreach (ListViewItem item in listViewPlaylistFiles.Items)
                    {
                        listViewPlaylistFiles.Items[item.Index].Selected = true;
                        LoadPlaylist();
                    }
                    if (featureTitle > -1)
                    {
                        // The feature's runtime is copied from featureruntime into discinfo, and
                        // its playlist is checked, selected and loaded again, so it is the last
                        // one loaded.
                        discinfo.Runningtime.hours = featureruntime.hours;
                        discinfo.Runningtime.minutes = featureruntime.minutes;
                        discinfo.Runningtime.seconds = featureruntime.seconds;

                        listViewPlaylistFiles.Items[featureTitle].Checked = true;
                        listViewPlaylistFiles.Items[featureTitle].Selected = true;
                        LoadPlaylist();
                    }   
                    listViewPlaylistFiles.SelectedIndexChanged += new EventHandler(listViewPlaylistFiles_SelectedIndexChanged);
                    // Stuff for the header
                    richTextBox1.Text += "DiscID = " + discinfo.discID + ": " + Side.ToString() + "\r\n";
                    richTextBox1.Text += "Disc Label = " + di1.VolumeLabel + "\r\n";
                    // The movie title line is added only when MainTitle is not empty.
                    if (discinfo.MainTitle != "")
                        richTextBox1.Text += "Movie Title = " + discinfo.MainTitle + "\r\n";
                    // add stuff to Special Features tree
                    LookForFeaturesOnDisc(ref discinfo, Files, Dirs);
                    // For Blu-ray, Dim2D holds only when neither the anaglyph flag nor the Blu-ray
                    // 3D flag is set.
                    if (BDROM.Is3D) discinfo.video.Dim3DBluRay = true;
                    discinfo.video.Dim2D = !(discinfo.video.Dim3DAnaglyph) & !(discinfo.video.Dim3DBluRay);
                    break;
                case VideoDiscType.HDDVD:
                    // For an HD DVD only the volume label is written; no titles, tracks or
                    // features are read.
                    richTextBox1.Text += "Disc Label = " + di1.VolumeLabel + "\r\n";
                    break;
            }
            // The DVD objects are released before the player pass, and the two-second pause blocks
            // the UI thread.
            CloseInterfaces();
            Thread.Sleep(2000);
            // *******
            // Step 4B: Send disc through playing procedure
            // *******

            if (!Debugging)
            {
                switch (disctype)
                {
                    case VideoDiscType.DVD:
                        // The disc's VIDEO_TS.IFO is loaded as the current media before the
                        // drive's playlist is looked up in the player's CD-ROM collection.
                        IWMPMedia media = this.axWindowsMediaPlayer1.newMedia(di1.Name + "video_ts\\video_ts.ifo");
                        this.axWindowsMediaPlayer1.currentMedia = media;
                        IWMPPlaylist playlist = null;
                        // make sure there is only one playlist.
                        progressBar1.Maximum = 6 * axWindowsMediaPlayer1.cdromCollection.count;
                        progressBar1.Value = 2 * axWindowsMediaPlayer1.cdromCollection.count;
                        // find video_ts file
                        for (int j = 0; j < axWindowsMediaPlayer1.cdromCollection.count; j++)
                        {
                            progressBar1.Value++;
                            // driveSpecifier is compared with a backslash appended and both sides
                            // lower-cased, to match DriveInfo.Name. If several entries match, the
                            // last one that has a playlist is kept.
                            if (axWindowsMediaPlayer1.cdromCollection.Item(j).driveSpecifier.ToLower() + "\\" == di1.Name.ToLower())
                            {
                                if (axWindowsMediaPlayer1.cdromCollection.Item(j).Playlist != null)
                                {
                                    playlist = axWindowsMediaPlayer1.cdromCollection.Item(j).Playlist;
                                }
                            }
                            Application.DoEvents();
                        }

                        // The outer loop runs once per playlist attribute and only advances the
                        // bar. The inner loop starts at item 1 and, while MainTitle is empty,
                        // takes metadata from the first item whose Name does not contain "Title ".
                        // Once MainTitle is filled, later passes change nothing.
                        if (playlist != null)
                        {
                            progressBar1.Maximum = 6 * playlist.attributeCount;
                            progressBar1.Value = 3 * playlist.attributeCount;
                            for (int attr = 0; attr < playlist.attributeCount; attr++)
                            {
                                for (int i = 1; i < (playlist.count); i++)
                                {
                                    dvdItems.Clear();
                                    // if the feature title is blank
                                    if (discinfo.MainTitle == "")
                                    {
                                        // and the item is not a chapter playback
                                        if ((playlist[i].getItemInfo("Name").IndexOf("Title ") < 0) & (playlist[i].getItemInfo("Name").IndexOf("Title ") != 0))
                                        {
                                            discinfo.MainTitle = playlist[i].getItemInfo("Title");
                                            // The digital-copy flag is set when the title contains
                                            // "ultraviolet", or "digitalcopy" once spaces are
                                            // removed, with both checks ignoring case; for
                                            // example, "Digital Copy" becomes "digitalcopy".
                                            if (discinfo.MainTitle.ToLower().Contains("ultraviolet")) discinfo.features.FEATURE_DigitalCopy = true;
                                            if (discinfo.MainTitle.ToLower().Replace(" ", "").Contains("digitalcopy")) discinfo.features.FEATURE_DigitalCopy = true;
                                            discinfo.MPAARating = playlist[i].getItemInfo("MPAARating");
                                            discinfo.ReleasedBy = playlist[i].getItemInfo("ReleasedBy");
                                            discinfo.ReleaseDate = playlist[i].getItemInfo("ReleaseDate");
                                            discinfo.RatingOrg = playlist[i].getItemInfo("RatingOrg");
                                            discinfo.Author = playlist[i].getItemInfo("Author");
                                            discinfo.Director = playlist[i].getItemInfo("Director");
                                            discinfo.MediaCo = playlist[i].getItemInfo("Studio");
                                            discinfo.Genre = playlist[i].getItemInfo("Genre");
                                            discinfo.LeadPerformers = playlist[i].getItemInfo("LeadPerformer");
                                            discinfo.video.Dim2D = true;
                                            break;
                                        }
                                    }
                                    Application.DoEvents();
                                }
                                progressBar1.Value++;
                            }
                        }

                        // Playback is stopped once metadata has been read, and the bar is set to
                        // 66 of 100 for the remaining steps.
                        axWindowsMediaPlayer1.Ctlcontrols.stop();
                        progressBar1.Maximum = 100;
                        progressBar1.Value = 66;

                        // Dim2D is recomputed from the anaglyph flag, replacing the true value
                        // that may have been set while reading metadata.
                        discinfo.video.Dim2D = !(discinfo.video.Dim3DAnaglyph);
                        break;
                    case VideoDiscType.Bluray:
                        progressBar1.Maximum = 100;
                        progressBar1.Value = 66;
                        discinfo.video.Dim2D = !(discinfo.video.Dim3DAnaglyph) & !(discinfo.video.Dim3DBluRay);
                        break;
                }
            }
            // The runtime is computed on every path that gets this far, whatever the disc type,
            // and receives the original sender and e.
            computeRunTime_Click(sender, e);

            if (PluginMode)
            {
                // In plugin mode DiscoverValues runs first, then the currency map is cleared and
                // refilled, so repeated scans do not add the same keys again. Keys are a mix of
                // three-letter codes and currency symbols.
                DiscoverValues();
                currencymap.Clear();
                currencymap.Add("ARP", "Argentina (Peso)");
                currencymap.Add("AUD", "Australia (Dollar)");
                currencymap.Add("BRL", "Brazil (Real)");
                currencymap.Add("CAD", "Canada (Dollar)");
                currencymap.Add("CLP", "Chile (Peso)");
                currencymap.Add("CNY", "China (Renminbi)");
                currencymap.Add("DKK", "Denmark (Krone)");
                currencymap.Add("€", "Europe (Euro)");
                currencymap.Add("£", "Great Britain (Pound)");
                currencymap.Add("HKD", "Hong Kong (Dollar)");
                currencymap.Add("ISK", "Iceland (Krona)");
                currencymap.Add("INR", "India (Rupee)");
                currencymap.Add("IDR", "Indonesia (Rupiah)");
                currencymap.Add("ILS", "Israel (Shekel)");
                currencymap.Add("¥", "Japan (Yen)");
                currencymap.Add("??", "Malaysia (Ringgit)");
                currencymap.Add("MXP", "Mexico (New Peso)");
                currencymap.Add("NZD", "New Zealand (Dollar)");
                currencymap.Add("NOK", "Norway (Krone)");
                currencymap.Add("PHP", "Philippines (Peso)");
                currencymap.Add("RUR", "Russia (Rouble)");
                currencymap.Add("SGD", "Singapore (Dollar)");
                currencymap.Add("ZAR", "South Africa (Rand)");
                currencymap.Add("KRW", "South Korea (Won)");
                currencymap.Add("SEK", "Sweden (Krona)");
                currencymap.Add("CHF", "Switzerland (Franc)");
                currencymap.Add("TWD", "Taiwan (Dollar)");
                currencymap.Add("THB", "Thailand (Baht)");
                currencymap.Add("TRL", "Turkey (1 million Lira)");
                currencymap.Add("$", "United States (Dollar)");
            }

            // newDVD is replaced on every scan that reaches this point and is filled by BuildDVD
            // only after all the values above have been set.
            newDVD = new DVD();
            BuildDVD(ref newDVD);
        }
        #endregion

        #endregion

    }
}
