/*
 * Reads a scanned Blu-ray disc held in BDROM and fills three list views: playlists, the clips of
 * the selected playlist, and that playlist's streams. After the background scan,
 * InitBDROMCompleted writes disc details and calls LoadPlaylists, which groups and lists playlists
 * and selects the first row, so the selection handler runs LoadPlaylist for it.
 * ScanPlaylistStreams walks one playlist row the same way but writes angle, aspect, audio,
 * picture-in-picture and subtitle facts into a DiscInfo. LoadPlaylist and ScanPlaylistStreams
 * share maxClipSize, BDFeatureM2TS, featureTitle and featureruntime to remember the largest clip
 * seen since LoadPlaylists last reset it. The mouse methods start and draw a zoom frame over
 * paused video for the ".NET" and "WMP" players.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BDInfo;

using static DVDInfo.ParseIFO;

using DirectShowLib.Dvd;
using DirectShowLib;
using WMPLib;
using AxWMPLib;
using System.ComponentModel;

namespace DVDInfo
{
    public partial class DVDInfo : Form
    {
        /// <summary>
        /// Runs when the background disc scan finishes. Any non-null Result is cast to Exception,
        /// so the worker must put only an Exception or nothing there. On failure the message is
        /// shown and the controls are left as they were.
        /// </summary>
        private void InitBDROMCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result != null)
            {
                MessageBox.Show(((Exception)e.Result).Message, "BDInfo Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return;
            }

            this.textBoxDetails.Enabled = true;
            this.listViewPlaylistFiles.Enabled = true;
            this.listViewStreamFiles.Enabled = true;
            this.listViewStreams.Enabled = true;

            // Shows the disc root folder, then appends the BDMV folder and volume label to the
            // details text.
            this.textBoxSource.Text = BDROM.DirectoryRoot.FullName;

            textBoxDetails.Text += string.Format(
                "Detected BDMV Folder: {0} ({1}) {2}",
                BDROM.DirectoryBDMV.FullName, BDROM.VolumeLabel, System.Environment.NewLine);

            // The set flags are gathered into a list so they print as one comma-joined line, such
            // as "Detected Features: 50Hz Content, BD-Java". Nothing is written when no flag is
            // set.
            List<string> messages = new List<string>();
            if (BDROM.Is50Hz)
                messages.Add("50Hz Content");
            if (BDROM.IsBDPlus)
                messages.Add("BD+ Copy Protection");
            if (BDROM.IsBDJava)
                messages.Add("BD-Java");
            if (BDROM.Is3D)
                messages.Add("Blu-ray 3D");
            if (BDROM.IsDBOX)
                messages.Add("D-BOX Motion Code");
            if (BDROM.IsPSP)
                messages.Add("PSP Digital Copy");
            if (messages.Count > 0)
            {
                textBoxDetails.Text +=
                    "Detected Features: " + String.Join(", ", messages.ToArray()) + System.Environment.NewLine;
            }

            // The N0 format groups thousands, so 25000000000 prints as "25,000,000,000" under an
            // English culture.
            textBoxDetails.Text += string.Format("Disc Size: {0:N0} bytes{1}", BDROM.Size, System.Environment.NewLine);

            // Runs last, so the hidden-track note from LoadPlaylists follows the disc details in
            // the text box.
            LoadPlaylists();
        }

        /// <summary>
        /// Rebuilds the playlist list in one pass. Each valid playlist joins the first existing
        /// group that holds a playlist sharing any clip name with it, or else starts a new group.
        /// With playlists sorted longest first, A(00001,00002), B(00002) and C(00003) give A and B
        /// group 1 and C group 2. Groups are never merged later: a playlist sharing clips with two
        /// groups joins the lower-numbered one.
        /// </summary>
        private void LoadPlaylists()
        {
            // Resets the largest-clip search that LoadPlaylist and ScanPlaylistStreams extend, so
            // a new disc starts from zero.
            maxClipSize = 0;
            this.listViewPlaylistFiles.Items.Clear();
            this.listViewStreamFiles.Items.Clear();
            this.listViewStreams.Items.Clear();

            // The lists are cleared before this check, so with no disc every view ends up empty.
            if (BDROM == null) return;

            bool messageHiddenTracks = false;
            List<List<TSPlaylistFile>> playlistGroups = new List<List<TSPlaylistFile>>();
            // Copies the dictionary values into an array and sorts them with ComparePlaylistFiles:
            // longest first, name breaking ties. Groups are therefore created in that order.
            TSPlaylistFile[] sortedPlaylistFiles = new TSPlaylistFile[BDROM.PlaylistFiles.Count];
            BDROM.PlaylistFiles.Values.CopyTo(sortedPlaylistFiles, 0);
            Array.Sort<TSPlaylistFile>(sortedPlaylistFiles, ComparePlaylistFiles);
            foreach (TSPlaylistFile playlist in sortedPlaylistFiles)
            {
                // Invalid playlists are neither grouped nor shown.
                if (!playlist.IsValid) continue;

                // groupNumber is 1-based, so 0 means no match yet. Any positive value also breaks
                // out of all four nested loops.
                int groupNumber = 0;
                for (int i = 0; i < playlistGroups.Count; i++)
                {
                    List<TSPlaylistFile> groupedPlaylists = playlistGroups[i];
                    foreach (TSPlaylistFile groupedPlaylist in groupedPlaylists)
                    {
                        if (!groupedPlaylist.IsValid) continue;
                        foreach (TSStreamClip clip in playlist.StreamClips)
                        {
                            foreach (TSStreamClip groupClip in groupedPlaylist.StreamClips)
                            {
                                // Clips are matched by name only, so the same clip file in two
                                // playlists links them.
                                if (clip.Name == groupClip.Name)
                                {
                                    groupNumber = i + 1;
                                    break;
                                }
                            }
                            if (groupNumber > 0) break;
                        }
                        if (groupNumber > 0) break;
                    }
                    if (groupNumber > 0) break;
                }

                if (groupNumber > 0)
                {
                    playlistGroups[groupNumber - 1].Add(playlist);
                }
                else
                {
                    // No group shares a clip, so this playlist starts a new group of one.
                    playlistGroups.Add(new List<TSPlaylistFile>(new TSPlaylistFile[] { playlist }));
                }
            }

            for (int g = 0; g < playlistGroups.Count; g++)
            {
                List<TSPlaylistFile> groupedPlaylists = playlistGroups[g];
                groupedPlaylists.Sort(ComparePlaylistFiles);

                foreach (TSPlaylistFile playlist in groupedPlaylists)
                {
                    if (!playlist.IsValid) continue;

                    // Any hidden track on any listed playlist triggers the note appended after the
                    // loop.
                    if (playlist.HasHiddenTracks)
                    {
                        messageHiddenTracks = true;
                    }

                    ListViewItem.ListViewSubItem groupItem = new ListViewItem.ListViewSubItem();
                    // The group column shows the 1-based number, while its Tag keeps the 0-based
                    // index.
                    groupItem.Text = (g + 1).ToString();
                    groupItem.Tag = g;

                    ListViewItem.ListViewSubItem fileItem = new ListViewItem.ListViewSubItem();
                    fileItem.Text = playlist.Name;
                    // The name Tag on the first sub-item is what UpdatePlaylistBitrates uses to
                    // find the playlist again.
                    fileItem.Tag = playlist.Name;

                    // Length is in seconds, so it is scaled by the ticks in a second. For example,
                    // 5400.5 s gives 01:30:00. Hours excludes whole days, so the text holds for
                    // lengths under 24 hours.
                    TimeSpan time = new TimeSpan((long)(playlist.TotalLength * TimeSpan.TicksPerSecond));
                    ListViewItem.ListViewSubItem lengthItem = new ListViewItem.ListViewSubItem();
                    lengthItem.Text = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
                    // Each Tag keeps the raw value behind the formatted text, here the length in
                    // seconds.
                    lengthItem.Tag = playlist.TotalLength;

                    ListViewItem.ListViewSubItem sizeItem = new ListViewItem.ListViewSubItem();

                    // The interleaved size wins when the EnableSSIF setting is on and that size is
                    // known. Otherwise the plain file size is used. A zero size shows "-" with a
                    // Tag of 0.
                    if (BDInfoSettings.EnableSSIF && playlist.InterleavedFileSize != 0)
                    {
                        sizeItem.Text = playlist.InterleavedFileSize.ToString("N0");
                        sizeItem.Tag = playlist.InterleavedFileSize;
                    }
                    else if (playlist.FileSize != 0)
                    {
                        sizeItem.Text = playlist.FileSize.ToString("N0");
                        sizeItem.Tag = playlist.FileSize;
                    }
                    else
                    {
                        sizeItem.Text = "-";
                        sizeItem.Tag = playlist.FileSize;
                    }

                    ListViewItem.ListViewSubItem bitrateItem = new ListViewItem.ListViewSubItem();
                    // The fifth column holds TotalAngleSize with thousands separators, or "-" when
                    // it is zero. UpdatePlaylistBitrates rewrites this column later.
                    if (playlist.TotalAngleSize != 0)
                    {
                        bitrateItem.Text = playlist.TotalAngleSize.ToString("N0");
                    }
                    else
                    {
                        bitrateItem.Text = "-";
                    }
                    bitrateItem.Tag = playlist.TotalAngleSize;

                    // The array order sets the column order: name, group, length, size, angle
                    // size. ResetColumnWidths hides columns 1, 3 and 4, so only name and length
                    // are visible.
                    ListViewItem.ListViewSubItem[] lviSub = new ListViewItem.ListViewSubItem[]{
                        fileItem,
                        groupItem,
                        lengthItem,
                        sizeItem,
                        bitrateItem,
                    };

                    ListViewItem lvi = new ListViewItem(lviSub, 0);
                    this.listViewPlaylistFiles.Items.Add(lvi);
                }
            }

            if (messageHiddenTracks)
            {
                // Appended without a trailing newline, so later text continues on the same line.
                textBoxDetails.Text += "(*) Some playlists on this disc have hidden tracks. These tracks are marked with an asterisk.";
            }

            if (this.listViewPlaylistFiles.Items.Count > 0)
            {
                // Selecting the first row raises the list's selection event, whose handler runs
                // LoadPlaylist to fill the clip and stream lists.
                this.listViewPlaylistFiles.Items[0].Selected = true;
            }

            ResetColumnWidths();
        }

        /// <summary>
        /// Rebuilds the clip and stream lists for the selected playlist. It finds the playlist by
        /// the row's text, which LoadPlaylists set to the playlist name. Any clip larger than
        /// maxClipSize becomes the recorded feature clip.
        /// </summary>
        private void LoadPlaylist()
        {
            this.listViewStreamFiles.Items.Clear();
            this.listViewStreams.Items.Clear();

            if (BDROM == null) return;
            // A change that leaves nothing selected still runs this method, so both lists stay
            // empty until a row is chosen.
            if (this.listViewPlaylistFiles.SelectedItems.Count == 0) return;

            ListViewItem lvi = this.listViewPlaylistFiles.SelectedItems[0];
            if (lvi == null) return;

            TSPlaylistFile playlist = null;
            string name = lvi.Text;
            if (BDROM.PlaylistFiles.ContainsKey(name))
            {
                playlist = BDROM.PlaylistFiles[name];
            }

            if (playlist == null) return;

            // index counts only angle-0 clips, so alternate-angle clips share the number of the
            // main clip before them. Angles 0,1,2,0 give indices 1,1,1,2.
            int index = 0;
            foreach (TSStreamClip clip in playlist.StreamClips)
            {
                if (clip.AngleIndex == 0)
                {
                    index++;
                }

                ListViewItem.ListViewSubItem indexItem = new ListViewItem.ListViewSubItem();
                indexItem.Text = index.ToString();
                indexItem.Tag = index;

                ListViewItem.ListViewSubItem fileItem = new ListViewItem.ListViewSubItem();
                fileItem.Text = clip.DisplayName;
                fileItem.Tag = clip.Name;
                if (clip.AngleIndex > 0)
                {
                    // Alternate angles get their angle number appended, such as " (1)", so rows
                    // with the same clip name can be told apart.
                    fileItem.Text += string.Format(" ({0})", clip.AngleIndex);
                }

                TimeSpan time = new TimeSpan((long)(clip.Length * TimeSpan.TicksPerSecond));
                ListViewItem.ListViewSubItem lengthItem = new ListViewItem.ListViewSubItem();
                lengthItem.Text = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
                lengthItem.Tag = clip.Length;

                ListViewItem.ListViewSubItem sizeItem = new ListViewItem.ListViewSubItem();
                if (BDInfoSettings.EnableSSIF && clip.InterleavedFileSize != 0)
                {
                    sizeItem.Text = clip.InterleavedFileSize.ToString("N0");
                    sizeItem.Tag = clip.InterleavedFileSize;
                }
                else if (clip.FileSize != 0)
                {
                    sizeItem.Text = clip.FileSize.ToString("N0");
                    sizeItem.Tag = clip.FileSize;
                }
                else
                {
                    sizeItem.Text = "-";
                    sizeItem.Tag = clip.FileSize;
                }

                ListViewItem.ListViewSubItem bitrateItem = new ListViewItem.ListViewSubItem();
                // The fifth column shows the clip's PacketSize, or "-" when it is zero.
                if (clip.PacketSize != 0)
                {
                    bitrateItem.Text = clip.PacketSize.ToString("N0");
                }
                else
                {
                    bitrateItem.Text = "-";
                }
                bitrateItem.Tag = clip.PacketSize;

                ListViewItem.ListViewSubItem[] lviSub = new ListViewItem.ListViewSubItem[]{
                        fileItem,
                        indexItem,
                        lengthItem,
                        sizeItem,
                        bitrateItem,
                    };

                ListViewItem lvi2 = new ListViewItem(lviSub, 0);
                this.listViewStreamFiles.Items.Add(lvi2);

                // The comparison is strictly greater, so of two equal-size clips the first seen is
                // kept. The stored runtime is this clip's own length, not the playlist's.
                // maxClipSize persists until LoadPlaylists, so the result reflects the largest
                // clip across every playlist viewed since then.
                if (clip.FileSize > maxClipSize)
                {
                    maxClipSize = clip.FileSize;
                    BDFeatureM2TS = clip.DisplayName;
                    featureTitle = listViewPlaylistFiles.SelectedIndices[0];
                    // TimeSpan.Hours is 0–23, so the byte casts cannot overflow.
                    featureruntime.hours = (byte)time.Hours;
                    featureruntime.minutes = (byte)time.Minutes;
                    featureruntime.seconds = (byte)time.Seconds;
                }
            }

            foreach (TSStream stream in playlist.SortedStreams)
            {

                ListViewItem.ListViewSubItem codecItem = new ListViewItem.ListViewSubItem();
                codecItem.Text = stream.CodeDVDPName;
                if (stream.AngleIndex > 0)
                {
                    codecItem.Text += string.Format(" ({0})", stream.AngleIndex);
                }
                codecItem.Tag = stream.CodeDVDPName;
                if (stream.IsHidden)
                {
                    // Hidden streams get the "* " prefix that the hidden-track note refers to,
                    // such as "* name (1)" for an angle stream.
                    codecItem.Text = "* " + codecItem.Text;
                }

                ListViewItem.ListViewSubItem languageItem = new ListViewItem.ListViewSubItem();
                languageItem.Text = stream.LanguageName;
                languageItem.Tag = stream.LanguageName;

                ListViewItem.ListViewSubItem bitrateItem = new ListViewItem.ListViewSubItem();
                // Angle streams show ActiveBitRate and others show BitRate, both converted to
                // kbps. Math.Round sends halves to even, so 1,508,500 gives 1508 kbps and
                // 1,509,500 gives 1510 kbps.
                if (stream.AngleIndex > 0)
                {
                    if (stream.ActiveBitRate > 0)
                    {
                        bitrateItem.Text = string.Format("{0} kbps", Math.Round(stream.ActiveBitRate / 1000.0));
                    }
                    else
                    {
                        bitrateItem.Text = "-";
                    }
                    bitrateItem.Tag = stream.ActiveBitRate;
                }
                else
                {
                    if (stream.BitRate > 0)
                    {
                        bitrateItem.Text = string.Format("{0} kbps", Math.Round(stream.BitRate / 1000.0));
                    }
                    else
                    {
                        bitrateItem.Text = "-";
                    }
                    bitrateItem.Tag = stream.BitRate;
                }

                ListViewItem.ListViewSubItem descriptionItem = new ListViewItem.ListViewSubItem();
                descriptionItem.Text = stream.Description;
                descriptionItem.Tag = stream.Description;

                ListViewItem.ListViewSubItem[] lviSub = new ListViewItem.ListViewSubItem[]{
                    codecItem,
                    languageItem,
                    bitrateItem,
                    descriptionItem
                };

                ListViewItem lvi2 = new ListViewItem(lviSub, 0);
                // The row Tag holds the PID. UpdatePlaylistBitrates casts it back to ushort to
                // match rows with streams.
                lvi2.Tag = stream.PID;

                this.listViewStreams.Items.Add(lvi2);
            }
            ResetColumnWidths();
        }

        /// <summary>
        /// Walks the playlist in row tix like LoadPlaylist but adds no rows. Instead it updates
        /// discinfo in place, which is passed by ref. Its arrays are replaced by copies one element
        /// longer each time something is added, so they must be non-null, at least empty, before
        /// the call. It returns early when no row is selected, even though it reads row tix, and
        /// tix must be a valid row index.
        /// </summary>
        private void ScanPlaylistStreams(int tix, ref DiscInfo discinfo)
        {
            if (BDROM == null) return;
            if (this.listViewPlaylistFiles.SelectedItems.Count == 0) return;

            // Reads the row at tix rather than the selected row, so a caller can scan every
            // playlist in turn.
            ListViewItem lvi = this.listViewPlaylistFiles.Items[tix];
            if (lvi == null) return;

            TSPlaylistFile playlist = null;
            string name = lvi.Text;
            if (BDROM.PlaylistFiles.ContainsKey(name))
            {
                playlist = BDROM.PlaylistFiles[name];
            }

            if (playlist == null) return;

            int index = 0;
            foreach (TSStreamClip clip in playlist.StreamClips)
            {
                if (clip.AngleIndex == 0)
                {
                    index++;
                }

                ListViewItem.ListViewSubItem indexItem = new ListViewItem.ListViewSubItem();
                indexItem.Text = index.ToString();
                indexItem.Tag = index;

                ListViewItem.ListViewSubItem fileItem = new ListViewItem.ListViewSubItem();
                fileItem.Text = clip.DisplayName;
                fileItem.Tag = clip.Name;
                if (clip.AngleIndex > 0)
                {
                    fileItem.Text += string.Format(" ({0})", clip.AngleIndex);
                    // Any alternate-angle clip sets the multi-angle flag. This method never clears
                    // it.
                    discinfo.features.FEATURE_MultiAngle = true;
                }

                TimeSpan time = new TimeSpan((long)(clip.Length * TimeSpan.TicksPerSecond));
                ListViewItem.ListViewSubItem lengthItem = new ListViewItem.ListViewSubItem();
                lengthItem.Text = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
                lengthItem.Tag = clip.Length;

                ListViewItem.ListViewSubItem sizeItem = new ListViewItem.ListViewSubItem();
                if (BDInfoSettings.EnableSSIF && clip.InterleavedFileSize != 0)
                {
                    sizeItem.Text = clip.InterleavedFileSize.ToString("N0");
                    sizeItem.Tag = clip.InterleavedFileSize;
                }
                else if (clip.FileSize != 0)
                {
                    sizeItem.Text = clip.FileSize.ToString("N0");
                    sizeItem.Tag = clip.FileSize;
                }
                else
                {
                    sizeItem.Text = "-";
                    sizeItem.Tag = clip.FileSize;
                }

                ListViewItem.ListViewSubItem bitrateItem = new ListViewItem.ListViewSubItem();
                if (clip.PacketSize != 0)
                {
                    bitrateItem.Text = clip.PacketSize.ToString("N0");
                }
                else
                {
                    bitrateItem.Text = "-";
                }
                bitrateItem.Tag = clip.PacketSize;

                ListViewItem.ListViewSubItem[] lviSub = new ListViewItem.ListViewSubItem[]{
                        fileItem,
                        indexItem,
                        lengthItem,
                        sizeItem,
                        bitrateItem,
                    };

                ListViewItem lvi2 = new ListViewItem(lviSub, 0);
                // The row is not added: the clip list shows the selected playlist, which
                // LoadPlaylist fills.

                if (clip.FileSize > maxClipSize)
                {
                    maxClipSize = clip.FileSize;
                    BDFeatureM2TS = clip.DisplayName;
                    // Unlike LoadPlaylist, the feature title recorded is the scanned row index
                    // tix.
                    featureTitle = tix;
                    featureruntime.hours = (byte)time.Hours;
                    featureruntime.minutes = (byte)time.Minutes;
                    featureruntime.seconds = (byte)time.Seconds;
                }
            }

            foreach (TSStream stream in playlist.SortedStreams)
            {

                ListViewItem.ListViewSubItem codecItem = new ListViewItem.ListViewSubItem();
                codecItem.Text = stream.CodeDVDPName;
                if (stream.AngleIndex > 0)
                {
                    codecItem.Text += string.Format(" ({0})", stream.AngleIndex);
                }
                codecItem.Tag = stream.CodeDVDPName;

                ListViewItem.ListViewSubItem languageItem = new ListViewItem.ListViewSubItem();
                languageItem.Text = stream.LanguageName;
                languageItem.Tag = stream.LanguageName;

                ListViewItem.ListViewSubItem bitrateItem = new ListViewItem.ListViewSubItem();
                if (stream.AngleIndex > 0)
                {
                    if (stream.ActiveBitRate > 0)
                    {
                        bitrateItem.Text = string.Format("{0} kbps", Math.Round(stream.ActiveBitRate / 1000.0));
                    }
                    else
                    {
                        bitrateItem.Text = "-";
                    }
                    bitrateItem.Tag = stream.ActiveBitRate;
                }
                else
                {
                    if (stream.BitRate > 0)
                    {
                        bitrateItem.Text = string.Format("{0} kbps", Math.Round(stream.BitRate / 1000.0));
                    }
                    else
                    {
                        bitrateItem.Text = "-";
                    }
                    bitrateItem.Tag = stream.BitRate;
                }

                ListViewItem.ListViewSubItem descriptionItem = new ListViewItem.ListViewSubItem();
                descriptionItem.Text = stream.Description;
                descriptionItem.Tag = stream.Description;

                // Streams of unknown type add nothing to discinfo.
                if (stream.StreamType != TSStreamType.UNKNOWN)
                {
                    if (stream.IsVideoStream)
                    {
                        switch (stream.StreamType)
                        {
                            case TSStreamType.MPEG1_VIDEO:
                            case TSStreamType.MPEG2_VIDEO:
                            case TSStreamType.AVC_VIDEO:
                            case TSStreamType.MVC_VIDEO:
                            case TSStreamType.VC1_VIDEO:
                                // The element is cast to TSVideoStream, so any stream of these
                                // types must be a TSVideoStream to read its Height.
                                TSVideoStream vstream = (TSVideoStream)playlist.SortedStreams[playlist.SortedStreams.IndexOf(stream)];
                                // 480 and 576 lines count as widescreen only when the description
                                // contains "16:9"; otherwise they count as fullscreen. 720 and
                                // 1080 are always widescreen. Other heights change nothing. A
                                // later matching stream overwrites ApectRatio, while both flags
                                // may end up set.
                                switch (vstream.Height)
                                {
                                    case 480:
                                    case 576:
                                        if (stream.Description.Contains("16:9"))
                                        {
                                            discinfo.video.widescreen = true;
                                            discinfo.ApectRatio = combo_aspect.Items[1].ToString();
                                        }
                                        else
                                        {
                                            discinfo.video.fullscreen = true;
                                            discinfo.ApectRatio = combo_aspect.Items[0].ToString();
                                        }
                                        break;
                                    case 720:
                                    case 1080:
                                        discinfo.video.widescreen = true;
                                        discinfo.ApectRatio = combo_aspect.Items[1].ToString();
                                        break;
                                }
                                break;
                        }
                    }
                    // This check is a separate if, so the graphics and text branches below are
                    // else-branches of the audio check and are also tried for video streams.
                    if (stream.IsAudioStream)
                    {
                        switch (stream.StreamType)
                        {
                            case TSStreamType.MPEG2_AUDIO:
                            case TSStreamType.LPCM_AUDIO:
                            case TSStreamType.AC3_AUDIO:
                            case TSStreamType.DTS_AUDIO:
                            case TSStreamType.AC3_TRUE_HD_AUDIO:
                            case TSStreamType.AC3_PLUS_AUDIO:
                            case TSStreamType.DTS_HD_MASTER_AUDIO:
                            case TSStreamType.DTS_HD_AUDIO:
                                TSAudioStream astream = (TSAudioStream)playlist.SortedStreams[playlist.SortedStreams.IndexOf(stream)];

                                // Grows the track array by one: the old tracks are copied into a
                                // longer array and a new Track fills the last slot.
                                Track[] trcks = new Track[discinfo.audio.tracks.Length + 1];
                                discinfo.audio.tracks.CopyTo(trcks, 0);
                                trcks[discinfo.audio.tracks.Length] = new Track();
                                discinfo.audio.tracks = trcks;

                                discinfo.audio.tracks[discinfo.audio.tracks.Length - 1].TitleRef = tix;
                                // Format takes the codec text including any angle suffix. This
                                // method never adds the "* " hidden prefix.
                                discinfo.audio.tracks[discinfo.audio.tracks.Length - 1].Format = codecItem.Text;
                                discinfo.audio.tracks[discinfo.audio.tracks.Length - 1].Country = languageItem.Text;

                                // The channel label comes from the description text before the
                                // first "/". "2.0 / ..." maps to "2-Channel Stereo", or to "Dolby
                                // Surround" when the description contains that phrase. "1.0 / ..."
                                // maps to "Mono", and anything else such as "5.1 / ..." is stored
                                // as "5.1".
                                if ((descriptionItem.Text + " / ").Split('/')[0].Trim() == "2.0")
                                {
                                    if(descriptionItem.Text.Contains("Dolby Surround"))
                                        discinfo.audio.tracks[discinfo.audio.tracks.Length - 1].Channel = "Dolby Surround";
                                    else
                                        discinfo.audio.tracks[discinfo.audio.tracks.Length - 1].Channel = "2-Channel Stereo";
                                }
                                else if ((descriptionItem.Text + " / ").Split('/')[0].Trim() == "1.0")
                                    discinfo.audio.tracks[discinfo.audio.tracks.Length - 1].Channel = "Mono";
                                else discinfo.audio.tracks[discinfo.audio.tracks.Length - 1].Channel = (descriptionItem.Text + " / ").Split('/')[0].Trim(); 

                                break;
                            // Secondary audio only sets the picture-in-picture flag and adds no
                            // track.
                            case TSStreamType.AC3_PLUS_SECONDARY_AUDIO:
                            case TSStreamType.DTS_HD_SECONDARY_AUDIO:
                                discinfo.features.FEATURE_PIP = true;
                                break;
                        }
                    }
                    else if (stream.IsGraphicsStream)
                    {
                        switch (stream.StreamType)
                        {
                            case TSStreamType.PRESENTATION_GRAPHICS:
                                // Each presentation graphics stream appends its language, so two
                                // English streams give two "English" entries.
                                string[] tempsubs1 = new string[discinfo.subtitles.languages.Length + 1];

                                discinfo.subtitles.languages.CopyTo(tempsubs1, 0);
                                tempsubs1[discinfo.subtitles.languages.Length] = stream.LanguageName;
                                discinfo.subtitles.languages = tempsubs1;
                                break;
                            case TSStreamType.INTERACTIVE_GRAPHICS:
                                // don't see interactive graphics being able to display subtitles...
                                break;
                        }
                    }
                    else if (stream.IsTextStream)
                    {
                        if (stream.StreamType == TSStreamType.SUBTITLE)
                        {
                            // Text subtitle streams append their language the same way, without
                            // removing duplicates.
                            string[] tempsubs2 = new string[discinfo.subtitles.languages.Length + 1];
                            discinfo.subtitles.languages.CopyTo(tempsubs2, 0);
                            tempsubs2[discinfo.subtitles.languages.Length] = stream.LanguageName;
                            discinfo.subtitles.languages = tempsubs2;
                        }
                    }
                }

            }
            ResetColumnWidths();
        }

        /// <summary>
        /// Refreshes the numbers shown in all three lists from the current BDROM values without
        /// rebuilding rows. Playlist rows are found by name. Clip rows must still match by position
        /// and clip name, and stream rows by position and PID. Rows that no longer match are left
        /// unchanged. Unlike the loaders, a zero value is written as 0 rather than "-".
        /// </summary>
        private void UpdatePlaylistBitrates()
        {
            foreach (ListViewItem lvi in this.listViewPlaylistFiles.Items)
            {
                string name = (string)lvi.SubItems[0].Tag;
                if (BDROM.PlaylistFiles.ContainsKey(name))
                {
                    TSPlaylistFile playlist = BDROM.PlaylistFiles[name];
                    lvi.SubItems[4].Text = playlist.TotalAngleSize.ToString("N0");
                    lvi.SubItems[4].Tag = playlist.TotalAngleSize;
                }
            }

            // Only the playlist rows are refreshed when nothing is selected.
            if (this.listViewPlaylistFiles.SelectedItems.Count == 0) return;

            ListViewItem lvi2 = this.listViewPlaylistFiles.SelectedItems[0];
            if (lvi2 == null) return;

            string name2 = (string)lvi2.SubItems[0].Tag;

            TSPlaylistFile playlist2 = null;
            if (BDROM.PlaylistFiles.ContainsKey(name2))
            {
                playlist2 = BDROM.PlaylistFiles[name2];
            }

            if (playlist2 == null) return;

            for (int i = 0; i < this.listViewStreamFiles.Items.Count; i++)
            {
                ListViewItem lvi3 = this.listViewStreamFiles.Items[i];
                // Clip rows were added in StreamClips order, so row i is checked against clip i.
                // The bounds check guards rows beyond the clip count.
                if (playlist2.StreamClips.Count > i &&
                    playlist2.StreamClips[i].Name == (string)lvi3.SubItems[0].Tag)
                {
                    lvi3.SubItems[4].Text = playlist2.StreamClips[i].PacketSize.ToString("N0");
                    lvi3.Tag = playlist2.StreamClips[i].PacketSize;
                }
            }

            for (int i = 0; i < this.listViewStreams.Items.Count; i++)
            {
                ListViewItem lvi3 = this.listViewStreams.Items[i];
                // Matches stream rows by position in SortedStreams and by the PID stored in the
                // row Tag. The cast to ushort requires that Tag to hold a ushort.
                if (i < playlist2.SortedStreams.Count &&
                    playlist2.SortedStreams[i].PID == (ushort)lvi3.Tag)
                {
                    TSStream stream = playlist2.SortedStreams[i];
                    int bitrate = 0;
                    if (stream.AngleIndex > 0)
                    {
                        // Integer kbps, with halves rounded to even as in the loaders.
                        bitrate = (int)Math.Round(stream.ActiveBitRate / 1000.0);
                    }
                    else
                    {
                        bitrate = (int)Math.Round(stream.BitRate / 1000.0);
                    }
                    lvi3.SubItems[2].Text = string.Format("{0} kbps", bitrate);
                    lvi3.SubItems[3].Text = stream.Description;
                }
            }
        }

        /// <summary>
        /// Sorts nulls last, then longer TotalLength first, then by name with string.CompareTo.
        /// 7200 s comes before 5400 s, and two 5400 s playlists "00001" and "00002" keep that
        /// order.
        /// </summary>
        public static int ComparePlaylistFiles(TSPlaylistFile x, TSPlaylistFile y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null && y != null)
            {
                return 1;
            }
            else if (x != null && y == null)
            {
                return -1;
            }

            if (x.TotalLength > y.TotalLength)
            {
                return -1;
            }
            else if (y.TotalLength > x.TotalLength)
            {
                return 1;
            }

            return x.Name.CompareTo(y.Name);
        }

        private void listViewPlaylistFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadPlaylist();
        }

        /// <summary>
        /// Clicking the current sort column toggles between ascending and descending. A new column
        /// always starts ascending. Sort then re-orders the rows with the list's sorter.
        /// </summary>
        private void listViewPlaylistFiles_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == PlaylistColumnSorter.SortColumn)
            {
                if (PlaylistColumnSorter.Order == SortOrder.Ascending)
                {
                    PlaylistColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    PlaylistColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                PlaylistColumnSorter.SortColumn = e.Column;
                PlaylistColumnSorter.Order = SortOrder.Ascending;
            }
            this.listViewPlaylistFiles.Sort();
        }

        /// <summary>
        /// A width of 0 hides the playlist group, size and angle-size columns and the stream
        /// bitrate column. The clip list is split 23/8/23/23/23 percent of its client width: 600 px
        /// gives 138, 48, 138, 138 and 138, filling all 600.
        /// </summary>
        private void ResetColumnWidths()
        {
            this.listViewPlaylistFiles.Columns[1].Width = 0;
            this.listViewPlaylistFiles.Columns[3].Width = 0;
            this.listViewPlaylistFiles.Columns[4].Width = 0;

            this.listViewStreamFiles.Columns[0].Width = (int)(this.listViewStreamFiles.ClientSize.Width * 0.23);
            this.listViewStreamFiles.Columns[1].Width = (int)(this.listViewStreamFiles.ClientSize.Width * 0.08);
            this.listViewStreamFiles.Columns[2].Width = (int)(this.listViewStreamFiles.ClientSize.Width * 0.23);
            this.listViewStreamFiles.Columns[3].Width = (int)(this.listViewStreamFiles.ClientSize.Width * 0.23);
            this.listViewStreamFiles.Columns[4].Width = (int)(this.listViewStreamFiles.ClientSize.Width * 0.23);

            this.listViewStreams.Columns[2].Width = 0;
        }

        /// <summary>
        /// Starts a zoom-frame drag. For ".NET" it returns in full screen or unless the DVD is
        /// paused with a dvdCtrl, then detaches the form's own mouse-down and mouse-move handlers.
        /// For "WMP" it arms the one-shot MouseUp handler first, then returns unless paused. Any
        /// other whichPlayer value falls through both switches and only sets the flag and ptLast.
        /// </summary>
        public void MyMouseDown(Object sender, MouseEventArgs e)
        {
            switch (whichPlayer)
            {
                case ".NET":
                    if (fullScreen) return;

                    if (playState != PlayState.Paused || dvdCtrl == null) return;

                    MouseDown -= new MouseEventHandler(MainForm_MouseDown);
                    MouseMove -= new MouseEventHandler(MainForm_MouseMove);

                    break;

                case "WMP":
                    // Need to know if the video screen is clicked so the zoom box can be toggled
                    groupBox8.MouseUp -= new MouseEventHandler(groupBox8_MouseUp);
                    // Removing before adding keeps exactly one subscription however often the
                    // mouse goes down. Removing a handler that is not attached does nothing.
                    groupBox8.MouseUp += new MouseEventHandler(groupBox8_MouseUp);

                    // Only zoom if the video is paused
                    if (axWindowsMediaPlayer1.playState != WMPPlayState.wmppsPaused) return;

                    break;
            }

            bHaveMouse = true;

            switch (whichPlayer)
            {
                case ".NET":
                    // Adds the offsets of the nested controls to the event point. e.X of 10 with
                    // offsets 5, 12 and 3 gives 30 in form coordinates.
                    ptOriginal.X = e.X + groupBox2.Location.X + groupBox8.Location.X
                        + pictureBox1.Location.X;
                    ptOriginal.Y = e.Y + groupBox2.Location.Y + groupBox8.Location.Y
                        + pictureBox1.Location.Y;
                    break;

                case "WMP":
                    if (axWindowsMediaPlayer1.fullScreen)
                    {
                        // In full screen the start is taken straight from screen coordinates.
                        // MyDrawReversibleRectangle uses full-screen points unchanged, so the two
                        // must agree.
                        ptOriginal.X = System.Windows.Forms.Cursor.Position.X;
                        ptOriginal.Y = System.Windows.Forms.Cursor.Position.Y;
                    }
                    else
                    {
                        // In a window the start stays relative to the player, shifted by half the
                        // cursor size. MyDrawReversibleRectangle later adds the control offsets
                        // and converts to screen.
                        ptOriginal.X = e.X + Cursor.Size.Width / 2;
                        ptOriginal.Y = e.Y + Cursor.Size.Height / 2;
                    }
                    break;
            }

            // -1,-1 marks that no frame has been drawn yet for this drag.
            ptLast.X = -1;
            ptLast.Y = -1;
        }

        /// <summary>
        /// Unsubscribes itself before forwarding, so each "WMP" mouse-down leads to at most one
        /// MyMouseUp call from here.
        /// </summary>
        private void groupBox8_MouseUp(object sender, MouseEventArgs e)
        {
            groupBox8.MouseUp -= new MouseEventHandler(groupBox8_MouseUp);
            MyMouseUp(sender, e);
        }

        // Draws the zoom box.
        private void MyDrawReversibleRectangle(Point p1, Point p2, out Rectangle rc)
        {
            // rc starts empty, so when the video is not paused the caller gets a zero rectangle
            // and nothing is drawn.
            rc = new Rectangle();
            Point pt1 = new Point();
            Point pt2 = new Point();

            switch (whichPlayer)
            {
                case ".NET":
                    if (playState != PlayState.Paused || dvdCtrl == null) return;

                    pt1 = PointToScreen(p1);
                    pt2 = PointToScreen(p2);
                    break;

                case "WMP":
                    if (axWindowsMediaPlayer1.playState != WMPPlayState.wmppsPaused) return;

                    if (axWindowsMediaPlayer1.fullScreen)
                    {
                        // Full-screen points are already screen coordinates, as MyMouseDown
                        // records them from Cursor.Position.
                        pt1 = p1;
                        pt2 = p2;
                    }
                    else
                    {
                        // Windowed points are relative to the player, so the player and group box
                        // offsets are added before converting to screen.
                        pt1 = PointToScreen(new Point(p1.X + axWindowsMediaPlayer1.Location.X + groupBox2.Location.X + groupBox8.Location.X,
                            p1.Y + axWindowsMediaPlayer1.Location.Y + groupBox8.Location.Y + groupBox2.Location.Y));
                        pt2 = PointToScreen(new Point(p2.X + axWindowsMediaPlayer1.Location.X + groupBox2.Location.X + groupBox8.Location.X,
                            p2.Y + axWindowsMediaPlayer1.Location.Y + groupBox2.Location.Y + groupBox8.Location.Y));
                    }

                    break;
            }


            // The frame is normalized so Width and Height are never negative: p1 (200,150) and p2
            // (100,50) give X 100, Y 50, Width 100, Height 100.
            if (pt1.X < pt2.X)
            {
                rc.X = pt1.X;
                rc.Width = pt2.X - pt1.X;
            }
            else
            {
                rc.X = pt2.X;
                rc.Width = pt1.X - pt2.X;
            }

            if (pt1.Y < pt2.Y)
            {
                rc.Y = pt1.Y;
                rc.Height = pt2.Y - pt1.Y;
            }
            else
            {
                rc.Y = pt2.Y;
                rc.Height = pt1.Y - pt2.Y;
            }

            // Floating division never throws: 320×180 shows "1.78", while a zero height shows
            // infinity, or NaN when the width is also zero.
            double aspectRatio = (double)rc.Width / rc.Height;

            playertime.Text = "Aspect Ratio: " + aspectRatio.ToString("0.00");
            // A reversible frame inverts the pixels, so drawing the same rectangle again erases
            // it.
            ControlPaint.DrawReversibleFrame(rc, Color.Black, FrameStyle.Dashed);
        }
    }
}
