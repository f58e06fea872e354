/*
 * Drives the DVDInfo window through Blu-ray and HD DVD scans of disc folders mounted as CD-ROM
 * drives, and checks the lists, grids, text boxes and check boxes those scans fill. Each test
 * opens a fresh window with Open, which first clears the static host state so that a plug-in load
 * in one test cannot reach the next. Scan then picks the drive in the drive combo box and presses
 * the scan button from the drive's parent folder. Other tests set the window's BDROM, discinfo or
 * disctype fields by hand and call single steps such as LoadPlaylists, FindTitle or
 * ScanPlaylistStreams, to check playlist grouping, sorting, title lookup and audio channel naming
 * on their own. Disc keeps an extra drive mounted for the length of a using block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BDInfo;
using Invelos.DVDProfilerPlugin;
using Xunit;
using Window = global::DVDInfo.DVDInfo;

namespace Tests
{
    /// <summary>
    /// Blu-ray and HD DVD scans with the BDInfo stand-in and the drive stand-in (tests/run inserts
    /// the sample Blu-ray at .../BLURAY; the HD DVD and the title discs are inserted here).
    /// </summary>
    public class BlurayScanTests
    {
        /// <summary>
        /// Four levels above the test binaries' folder; stubs/cdrom and its insert script are found
        /// from here, so the build output must stay that deep.
        /// </summary>
        private static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void BlurayScanFillsTheWindowFromTheDisc(bool plugin)
        {
            Ui.Run(() =>
            {
                HostAPI api = plugin ? new HostAPI() : null;
                using (Window form = Open(api))
                {
                    // Scan returns the drive root, which the host also uses below to compute the
                    // disc ID.
                    string drive = Scan(form, "BLURAY");

                    // Each row gives name, group, length and check mark: only the longest
                    // playlist, 00001 at 01:45:12, starts checked, 00002 shares its group 1, and
                    // 00003 forms group 2.
                    Assert.Equal(new[] { "00001.MPLS 1 01:45:12 True", "00002.MPLS 1 00:02:40 False", "00003.MPLS 2 00:04:30 False" },
                        Rows(form, "listViewPlaylistFiles").Select(i => i.Text + " " + i.SubItems[1].Text + " " + i.SubItems[2].Text + " " + i.Checked));
                    Assert.Equal(new[] { "00001.m2ts", "00002.m2ts" }, Rows(form, "listViewStreamFiles").Select(i => i.Text));
                    Assert.Equal(8, Rows(form, "listViewStreams").Count());
                    Assert.Equal("The Sample Feature", Text(form, "maintitle"));
                    Assert.Equal("01:45:12", Text(form, "runningtime"));
                    Assert.Equal(new[] { "English Dolby TrueHD 5.1", "English Dolby Digital 2-Channel Stereo", "French Dolby Digital 2-Channel Stereo" }, Grid(form, "audio"));
                    Assert.Equal(new[] { "English", "French" }, Grid(form, "subtitles"));
                    Assert.Equal("BD", Ui.Get<ComboBox>(form, "combo_mediatype").SelectedItem);
                    Assert.Equal(1, Ui.Get<ComboBox>(form, "combo_aspect").SelectedIndex);
                    Assert.Equal("BD-Java\r\n", Text(form, "otherfeatures"));
                    string[] on = { "ft_bdlive", "ft_commentary", "ft_games", "ft_pictureinpicture", "ft_trailers", "ft_bonus", "cb_ntsc", "cb_widescreen", "cb_2D" };
                    string[] off = { "ft_multiangle", "ft_digitalcopy", "cb_pal", "cb_3D" };
                    // Keeping from the full list only the boxes whose state matches and comparing
                    // with the unfiltered list lets a failure show which box is wrong, not only
                    // that one is.
                    Assert.Equal(on.Concat(off), on.Concat(off).Where(n => Ui.Get<CheckBox>(form, n).Checked == on.Contains(n)));

                    // The host computes the disc ID from the drive; on its own the window has none.
                    string id = "";
                    if (plugin)
                        id = api.GetDiscIDFromDrive(drive, out bool found, out bool bluray);
                    Assert.Equal(id, Text(form, "DVDPdiscID"));
                    // The log ends the ID with a colon, so without a host the empty ID still gives
                    // the line 'DiscID = :'.
                    Assert.Contains("DiscID = " + id + ":", Text(form, "richTextBox1"));
                    form.Close();
                }
            });
        }

        [Fact]
        public void HdDvdScanShowsItsLabel()
        {
            // The HD DVD sample goes in a second drive named HDDVD and leaves again when the block
            // ends, after the window has been closed.
            using (Disc disc = new Disc(Path.Combine(Root, "stubs/cdrom/hddvd"), "HDDVD"))
            {
                Ui.Run(() =>
                {
                    using (Window form = Open(null))
                    {
                        string drive = Scan(form, "HDDVD");
                        // The label is read back from the mounted drive rather than written out,
                        // so the test does not rest on how the drive labels the volume.
                        string label = new DriveInfo(drive).VolumeLabel;
                        Assert.Contains("HDDVD: Disc Label = " + label, Text(form, "richTextBox1"));
                        Assert.Equal(label, Text(form, "disclabel"));
                        Assert.Equal("HDDVD", Ui.Get<ComboBox>(form, "combo_mediatype").SelectedItem);
                        form.Close();
                    }
                });
            }
        }

        [Fact]
        public void CheckingTheMultiAnglePlaylistAddsItsTimeAndMultiAngle()
        {
            Ui.Run(() =>
            {
                using (Window form = Open(null))
                {
                    Scan(form, "BLURAY");
                    // Before the check only 00001 counts, and it has no angle, so multi-angle
                    // starts off.
                    Assert.False(Ui.Get<CheckBox>(form, "ft_multiangle").Checked);
                    Rows(form, "listViewPlaylistFiles").Single(i => i.Text == "00003.MPLS").Checked = true;
                    Ui.Click(form, "computeRunTime_Click");
                    // 01:45:12 from 00001 plus 00:04:30 from 00003 gives 01:49:42; 00002 stays
                    // unchecked and adds nothing.
                    Assert.Equal("01:49:42", Text(form, "runningtime"));
                    // 00003 holds an angle clip, the row marked '(1)' in the next test, and that
                    // turns multi-angle on.
                    Assert.True(Ui.Get<CheckBox>(form, "ft_multiangle").Checked);
                    form.Close();
                }
            });
        }

        [Fact]
        public void SelectingAPlaylistLoadsItsClipsAndStreams()
        {
            Ui.Run(() =>
            {
                using (Window form = Open(null))
                {
                    Scan(form, "BLURAY");
                    Rows(form, "listViewPlaylistFiles").Single(i => i.Text == "00003.MPLS").Selected = true;
                    Ui.Pump();
                    // The second clip is angle 1 of the first, shown with '(1)' after its name,
                    // and its video stream is listed once more with the same mark.
                    Assert.Equal(new[] { "00003.m2ts 1 00:04:30", "00004.m2ts (1) 1 00:04:30" },
                        Rows(form, "listViewStreamFiles").Select(i => i.Text + " " + i.SubItems[1].Text + " " + i.SubItems[2].Text));
                    Assert.Equal(new[] { "MPEG-4 AVC", "Dolby Digital", "Presentation Graphics", "MPEG-4 AVC (1)" }, Rows(form, "listViewStreams").Select(i => i.Text));
                    form.Close();
                }
            });
        }

        [Fact]
        public void ColumnClickSortsPlaylistsAndASecondClickFlipsTheOrder()
        {
            Ui.Run(() =>
            {
                using (Window form = Open(null))
                {
                    Scan(form, "BLURAY");
                    ListView list = Ui.Get<ListView>(form, "listViewPlaylistFiles");
                    Ui.Call(form, "listViewPlaylistFiles_ColumnClick", list, new ColumnClickEventArgs(2));
                    // Column 2 is the length, so the first click gives 00:02:40, 00:04:30,
                    // 01:45:12 in ascending order.
                    Assert.Equal(new[] { "00002.MPLS", "00003.MPLS", "00001.MPLS" }, Rows(form, "listViewPlaylistFiles").Select(i => i.Text));
                    Ui.Call(form, "listViewPlaylistFiles_ColumnClick", list, new ColumnClickEventArgs(2));
                    // The same column clicked again reverses that order.
                    Assert.Equal(new[] { "00001.MPLS", "00003.MPLS", "00002.MPLS" }, Rows(form, "listViewPlaylistFiles").Select(i => i.Text));
                    // Another column starts ascending again.
                    Ui.Call(form, "listViewPlaylistFiles_ColumnClick", list, new ColumnClickEventArgs(0));
                    Assert.Equal(new[] { "00001.MPLS", "00002.MPLS", "00003.MPLS" }, Rows(form, "listViewPlaylistFiles").Select(i => i.Text));
                    form.Close();
                }
            });
        }

        [Fact]
        public void BdInfoScanOnItsWorkerReportsProgressAndItsError()
        {
            // A fresh empty folder: it has no BDMV directory, which makes the second scan fail.
            string folder = Path.Combine(Path.GetTempPath(), "nobdmv-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                Ui.Run(() =>
                {
                    using (Window form = Open(null))
                    {
                        ProgressBar progress = Ui.Get<ProgressBar>(form, "progressBar1");
                        Ui.Call(form, "InitBDROM", Drive("BLURAY") + "BDMV\\");
                        // The file scan fills the second third of the bar.
                        Assert.Equal(66, progress.Value);
                        // The missing directory must be reported in a single message box, answered
                        // OK, and not thrown out of InitBDROM, or the test fails.
                        Assert.Equal(new[] { "BDInfo Error: Unable to locate BDMV directory. OK " },
                            Ui.Answering(DialogResult.OK, () => Ui.Call(form, "InitBDROM", folder + "/BDMV\\")));
                        Assert.Empty(Rows(form, "listViewPlaylistFiles"));
                        form.Close();
                    }
                });
            }
            finally
            {
                // A plain delete is enough because nothing in the test writes into the folder.
                Directory.Delete(folder);
            }
        }

        [Fact]
        public void ComparePlaylistFilesPutsLongerFirstThenNameThenNull()
        {
            // Lengths 300, none, 600 and 600: the two 600-second playlists come first, ordered by
            // name, then the 300-second one, and null sorts after everything.
            TSPlaylistFile[] files = { Playlist("00003.MPLS", 300), null, Playlist("00002.MPLS", 600), Playlist("00001.MPLS", 600) };
            Array.Sort(files, Window.ComparePlaylistFiles);
            Assert.Equal(new[] { "00001.MPLS", "00002.MPLS", "00003.MPLS", null }, files.Select(f => f?.Name));
        }

        [Fact]
        public void PlaylistsSharingAClipJoinTheFirstGroupTheyMeet()
        {
            Ui.Run(() =>
            {
                using (Window form = Open(null))
                {
                    // Built on the sample disc folder, but its playlists are replaced, so only the
                    // five below reach LoadPlaylists.
                    BDROM bdrom = new BDROM(Path.Combine(Root, "stubs/cdrom/bluray"));
                    bdrom.PlaylistFiles.Clear();
                    // C shares a clip with A and one with B: it joins A's group, the first.
                    foreach (TSPlaylistFile playlist in new[] { Playlist("A.MPLS", 6000, "1", "2"), Playlist("B.MPLS", 3000, "3"),
                        Playlist("C.MPLS", 1800, "3", "2"), Playlist("D.MPLS", 600, "4"), Playlist("E.MPLS", 9000, "4") })
                        bdrom.PlaylistFiles[playlist.Name] = playlist;
                    // E is the longest and shares clip 4 with D, but being invalid it is left out,
                    // so D forms group 3 on its own.
                    bdrom.PlaylistFiles["E.MPLS"].IsValid = false;
                    Ui.Set(form, "BDROM", bdrom);
                    Ui.Call(form, "LoadPlaylists");
                    // Group 1 lists A before C, the longer first, and comes ahead of B's group 2
                    // and D's group 3.
                    Assert.Equal(new[] { "A.MPLS 1", "C.MPLS 1", "B.MPLS 2", "D.MPLS 3" },
                        Rows(form, "listViewPlaylistFiles").Select(i => i.Text + " " + i.SubItems[1].Text));
                    form.Close();
                }
            });
        }

        /// <summary>
        /// eng then fra gives English, since bdmt_eng.xml is read first in name order and ends the
        /// search; deu then fra gives the later French; fra then jpn, whose title has no name,
        /// keeps French.
        /// </summary>
        [Theory]
        [InlineData("bdmt_eng.xml=English|bdmt_fra.xml=French", "English")]
        [InlineData("bdmt_deu.xml=German|bdmt_fra.xml=French", "French")]
        [InlineData("bdmt_fra.xml=French|bdmt_jpn.xml=", "French")]
        [InlineData("", "")]
        public void FindTitleTakesTheLastNameReadUnlessAnEnglishFileEndsTheSearch(string files, string expected)
        {
            string folder = Path.Combine(Path.GetTempPath(), "bdtitle-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "BDMV"));
            foreach (string file in files.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = file.Split('=');
                // An empty name writes a title element with no di:name in it, as bdmt_jpn.xml has
                // in the third case.
                string name = parts[1] == "" ? "" : "<di:name>" + parts[1] + "</di:name>";
                // Made only when a file is written, so the empty case leaves BDMV without META/DL.
                Directory.CreateDirectory(Path.Combine(folder, "BDMV/META/DL"));
                File.WriteAllText(Path.Combine(folder, "BDMV/META/DL", parts[0]), "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                    "<disclib xmlns=\"urn:BDA:bdmv;disclib\" xmlns:di=\"urn:BDA:bdmv;discinfo\"><di:discinfo><di:title>" + name +
                    "</di:title></di:discinfo></disclib>");
            }
            try
            {
                // On the drive the files list by name, as a disc's folders do.
                using (Disc disc = new Disc(folder, "TITLE"))
                {
                    Ui.Run(() =>
                    {
                        // FindTitle runs on a window that was never shown and had no host reset.
                        using (Window form = new Window())
                        {
                            // The title starts as 'Earlier' so the last case shows that FindTitle
                            // clears it: with no files the result is empty, not 'Earlier'.
                            object[] args = { "Earlier", disc.Root + "/" };
                            Ui.Call(form, "FindTitle", args);
                            Assert.Equal(expected, args[0]);
                        }
                    });
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The first field of the description picks the name: 2.0 gives 2-Channel Stereo unless a
        /// Dolby Surround field follows, 1.0 gives Mono, 5.1 and 7.1 pass through, and later fields
        /// such as the bit rate are ignored.
        /// </summary>
        [Theory]
        [InlineData("2.0 / 48 kHz", "2-Channel Stereo")]
        [InlineData("2.0 / 48 kHz / Dolby Surround", "Dolby Surround")]
        [InlineData("1.0 / 48 kHz", "Mono")]
        [InlineData("5.1 / 48 kHz / 640 kbps", "5.1")]
        [InlineData("7.1", "7.1")]
        public void AudioChannelsComeFromTheDescription(string description, string channel)
        {
            Ui.Run(() =>
            {
                using (Window form = Open(null))
                {
                    BDROM bdrom = new BDROM(Path.Combine(Root, "stubs/cdrom/bluray"));
                    TSPlaylistFile playlist = Playlist("00009.MPLS", 60, "9");
                    playlist.SortedStreams.Add(new DescribedAudio(description));
                    bdrom.PlaylistFiles[playlist.Name] = playlist;
                    Ui.Set(form, "BDROM", bdrom);
                    // The list shows, as a Blu-ray scan leaves it, with the playlist selected.
                    ListView list = Ui.Get<ListView>(form, "listViewPlaylistFiles");
                    list.Visible = true;
                    list.Items.Add(playlist.Name).Selected = true;
                    global::DVDInfo.DiscInfo discinfo = new global::DVDInfo.DiscInfo();
                    Ui.Call(form, "ScanPlaylistStreams", 0, discinfo);
                    Assert.Equal(new[] { "French Dolby Digital " + channel },
                        discinfo.audio.tracks.Select(t => t.Country + " " + t.Format + " " + t.Channel));
                    form.Close();
                }
            });
        }

        /// <summary>
        /// The mark goes only where the format names it: DTS ES and Dolby Digital EX show 5.1,
        /// while plain DTS keeps '5.1 -ES' and gets no row.
        /// </summary>
        [Theory]
        [InlineData("DTS ES", "5.1 -ES", "5.1")]
        [InlineData("Dolby Digital EX", "5.1 -EX", "5.1")]
        [InlineData("DTS", "5.1 -ES", null)]
        public void BlurayTracksDropTheEsOrExMarkFromTheirChannels(string format, string channel, string shown)
        {
            Ui.Run(() =>
            {
                using (Window form = Open(null))
                {
                    global::DVDInfo.DiscInfo discinfo = new global::DVDInfo.DiscInfo();
                    discinfo.audio.tracks = new[] { new global::DVDInfo.Track { Country = "English", Format = format, Channel = channel } };
                    // UpdateProfilerFields is given discinfo and also reads the window's disctype,
                    // so both fields are set first, with Bluray as the disc type these cases need.
                    Ui.Set(form, "discinfo", discinfo);
                    Ui.Set(form, "disctype", Window.VideoDiscType.Bluray);
                    Ui.Call(form, "UpdateProfilerFields", discinfo);
                    // A channel that keeps its mark is not in the channel list, so no row is added.
                    Assert.Equal(shown == null ? new string[0] : new[] { "English " + format + " " + shown }, Grid(form, "audio"));
                    form.Close();
                }
            });
        }

        /// <summary>An audio stream with a given description, as a measured stream has.</summary>
        private class DescribedAudio : TSAudioStream
        {
            private readonly string description;

            /// <summary>
            /// An AC3 stream tagged fra, so every case comes out as French Dolby Digital and only
            /// the channel differs.
            /// </summary>
            public DescribedAudio(string description)
                : base(TSStreamType.AC3_AUDIO, 0x1100, 3, 1, "fra")
            {
                this.description = description;
            }

            public override string Description
            {
                get { return this.description; }
            }
        }

        /// <summary>
        /// Splits the length evenly over the clips, each getting seconds * 45000 / count ticks of
        /// the 45 kHz Blu-ray clock: 6000 s over clips 1 and 2 gives 135,000,000 each. The product
        /// is an int, so lengths must stay at or below 47,721 s; no clips gives one clip named
        /// 00001.
        /// </summary>
        private static TSPlaylistFile Playlist(string name, int seconds, params string[] clips)
        {
            TSPlaylistFile playlist = new TSPlaylistFile(new FileInfo(name));
            string[] names = clips.Length == 0 ? new[] { "00001" } : clips;
            foreach (string clip in names)
                playlist.StreamClips.Add(new TSStreamClip(clip, 0, 0, (uint)(seconds * 45000 / names.Length), null, null));
            // Marked valid so LoadPlaylists lists it; the grouping test sets E back to invalid.
            playlist.IsValid = true;
            return playlist;
        }

        /// <summary>Opens the window on its own, or as the plug-in of the given host.</summary>
        private static Window Open(HostAPI api)
        {
            // Clears the static host links and profile data an earlier test may have left, so a
            // window opened without a host has none, as the disc ID check in the first test needs.
            Window.DVDProAPI = null;
            global::AlreTro.AlreTro.DVDProfilerAPI = null;
            global::AlreTro.AlreTro.clientofShared = false;
            global::AlreTro.DVDProfilerData.ResetData();
            if (api != null)
            {
                // The host's locality files are installed from the test binaries' folder before
                // the plug-in loads with the given host.
                HostProgram.InstallLocalities(AppDomain.CurrentDomain.BaseDirectory);
                new global::AlreTro.AlreTro().Load(api);
            }
            Window form = new Window();
            // Shown before returning, so its load handlers have run before a test touches its
            // controls.
            form.Show();
            Ui.Pump();
            return form;
        }

        /// <summary>The root of the CD-ROM drive mounted at .../name.</summary>
        private static string Drive(string name)
        {
            // The drive name ends in the mount folder and a slash; Single throws when no drive, or
            // more than one, has that ending, so a mount left over from another test shows up as
            // an error.
            return DriveInfo.GetDrives().Single(d => d.DriveType == DriveType.CDRom && d.Name.EndsWith("/" + name + "/")).Name;
        }

        /// <summary>
        /// Chooses the drive and scans it as the scan button does, from the drive's parent
        /// folder as the program runs; the companion program notice is answered OK.
        /// </summary>
        private static string Scan(Window form, string name)
        {
            ComboBox drives = Ui.Get<ComboBox>(form, "comboBox1");
            // FindIndex gives -1 when no entry starts with the drive root, which leaves nothing
            // selected.
            drives.SelectedIndex = drives.Items.Cast<object>().ToList().FindIndex(o => o.ToString().StartsWith(Drive(name)));
            string folder = Directory.GetCurrentDirectory();
            // The finally restores the folder even when the click throws, so later tests never run
            // from the mount's parent.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Drive(name).TrimEnd('/')));
            try
            {
                Ui.Answering(DialogResult.OK, () => Ui.Click(form, "go_scan2_Click"));
            }
            finally
            {
                Directory.SetCurrentDirectory(folder);
            }
            return Drive(name);
        }

        private static IEnumerable<ListViewItem> Rows(Window form, string list)
        {
            return Ui.Get<ListView>(form, list).Items.Cast<ListViewItem>();
        }

        private static string Text(Window form, string control)
        {
            return Ui.Get<Control>(form, control).Text;
        }

        /// <summary>The grid's filled rows, their cells joined by spaces.</summary>
        private static IEnumerable<string> Grid(Window form, string grid)
        {
            DataGridView view = Ui.Get<DataGridView>(form, grid);
            // Skips the grid's empty new-row line; the cells of each other row, null ones
            // included, are joined by spaces.
            return view.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => string.Join(" ", Enumerable.Range(0, view.ColumnCount).Select(c => r.Cells[c].Value)));
        }

        /// <summary>
        /// Puts a disc folder in another drive through the drive stand-in's insert script, for
        /// as long as the object lives.
        /// </summary>
        private sealed class Disc : IDisposable
        {
            public readonly string Root;
            private readonly string folder = Path.Combine(Path.GetTempPath(), "drive-" + Guid.NewGuid().ToString("N"));
            /// <summary>
            /// The CDROM_MOUNT value before this disc, put back on Dispose; null when it was unset.
            /// </summary>
            private readonly string mounts = Environment.GetEnvironmentVariable("CDROM_MOUNT");
            private readonly Process insert;

            public Disc(string disc, string name)
            {
                this.Root = Path.Combine(this.folder, name);
                Directory.CreateDirectory(this.folder);
                // The insert script mounts the disc folder at Root and runs the sh command, which
                // marks the mount with an 'in' file and then waits for an 'out' file, so the drive
                // stays in while that command runs.
                ProcessStartInfo start = new ProcessStartInfo(Path.Combine(BlurayScanTests.Root, "stubs/cdrom/insert"),
                    string.Format("{0} {1} sh -c \"touch {2}/in; while [ ! -e {2}/out ]; do sleep 0.1; done\"", disc, this.Root, this.folder));
                start.UseShellExecute = false;
                this.insert = Process.Start(start);
                // Polls every 50 ms for the 'in' file; if the script ends first the mount failed,
                // and that is reported instead of waiting forever.
                while (!File.Exists(Path.Combine(this.folder, "in")))
                {
                    if (this.insert.WaitForExit(50))
                        throw new InvalidOperationException("The disc could not be inserted.");
                }
                // The drive stand-in reads the list of drives at each call.
                Environment.SetEnvironmentVariable("CDROM_MOUNT", this.Root + ":" + this.mounts);
            }

            public void Dispose()
            {
                // Restored first, so the drive leaves the list before it is unmounted.
                Environment.SetEnvironmentVariable("CDROM_MOUNT", this.mounts);
                // The 'out' file ends the waiting loop; without it WaitForExit would never return.
                File.WriteAllText(Path.Combine(this.folder, "out"), "");
                this.insert.WaitForExit();
                // Deleted only after the script has exited and the mount at Root is gone.
                Directory.Delete(this.folder, true);
            }
        }
    }
}
