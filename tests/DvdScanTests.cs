/*
 * Drives the DVDInfo window through scans of sample discs and checks what it shows, using copies
 * of a sample disc that are mounted as extra drives and patched byte by byte. Each window test
 * runs inside Ui.Run and builds its form through Open, which first resets the static API,
 * shared-data and log state that every form reads. Choose, Scan and the Ui calls then act as a
 * user would, and the grid, check box, tree and header helpers read the results back as plain
 * strings. Insert keeps a mounted copy alive only while its body runs, then restores the drive
 * list, current directory and temporary files. The smaller theories call single private methods
 * directly with argument arrays and read results back out of those same arrays.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DVDInfo;
using Xunit;
using Form = DVDInfo.DVDInfo;

namespace Tests
{
    /// <summary>Scanning a DVD in the drive stand-in, and the rules the scan rests on.</summary>
    public class DvdScanTests
    {
        /// <summary>
        /// Found once per test class and shared by every test, since all disc copies and the insert
        /// script are taken from under it.
        /// </summary>
        private static readonly string Root = FindRoot();

        /// <summary>
        /// Walks up from the build output folder until a parent holds stubs/cdrom; if none does,
        /// dir ends up null and Path.Combine throws.
        /// </summary>
        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "cdrom")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        /// <summary>
        /// Resets static state shared across tests, so one test's API choice, shared data or log
        /// text cannot leak into the next form.
        /// </summary>
        private static Form Open(bool plugin)
        {
            // The plugin case installs localities from the output folder before the host API is
            // created.
            if (plugin)
                Invelos.DVDProfilerPlugin.HostProgram.InstallLocalities(AppDomain.CurrentDomain.BaseDirectory);
            Form.DVDProAPI = plugin ? new Invelos.DVDProfilerPlugin.HostAPI() : null;
            // AlreTro and the form get the same API object, or null when the test runs without the
            // plugin.
            AlreTro.AlreTro.DVDProfilerAPI = Form.DVDProAPI;
            AlreTro.AlreTro.clientofShared = false;
            AlreTro.DVDProfilerData.ResetData();
            // Cleared so later assertions on logText see only what this form wrote.
            Form.logText = "";
            Form form = new Form();
            form.Show();
            // Messages are pumped so the form has finished showing before the test touches it.
            Ui.Pump();
            return form;
        }

        /// <summary>Chooses the drive mounted at .../name in the drive list, as a user would.</summary>
        private static void Choose(Form form, string name)
        {
            // Items read "root(label)", so the text before '(' is the mount path, which ends with
            // "/name/".
            ComboBox drives = Ui.Get<ComboBox>(form, "comboBox1");
            // The drop-down handler refills the list first, so drives inserted since the form
            // opened are present.
            Ui.Call(form, "comboBox1_DropDown", drives, EventArgs.Empty);
            // If no item matches, FindIndex gives -1 and the selection is cleared.
            drives.SelectedIndex = drives.Items.Cast<object>().ToList().FindIndex(o => o.ToString().Split('(')[0].EndsWith("/" + name + "/"));
            // The program runs from the drive's parent folder (the drive stand-in's start).
            Environment.CurrentDirectory = Path.GetDirectoryName(drives.Text.Split('(')[0].TrimEnd('/'));
        }

        /// <summary>
        /// Returns whatever Ui.Answering returns for the handler click; the tests compare it with
        /// the notices they expect, such as the single companion-program notice, and answer is
        /// passed along as the reply.
        /// </summary>
        private static System.Collections.Generic.List<string> Scan(Form form, string handler, DialogResult answer = DialogResult.OK)
        {
            return Ui.Answering(answer, () => Ui.Click(form, handler));
        }

        /// <summary>
        /// Inserts a copy of the sample DVD, changed by patch, in a further drive named name (size
        /// as for insert -s, or null), and runs body while it is in.
        /// </summary>
        private static void Insert(string name, string size, Action<string> patch, Action body)
        {
            // A fresh GUID folder per call keeps parallel or repeated inserts from sharing files.
            string work = Path.Combine(Path.GetTempPath(), "dvdscan-" + Guid.NewGuid().ToString("N"));
            string disc = Path.Combine(work, "disc");
            string mnt = Path.Combine(work, name);
            // Directories are made before files are copied, because File.Copy needs the target
            // folder to exist.
            foreach (string d in Directory.GetDirectories(Path.Combine(Root, "stubs/cdrom/dvd"), "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(d.Replace(Path.Combine(Root, "stubs/cdrom/dvd"), disc));
            foreach (string f in Directory.GetFiles(Path.Combine(Root, "stubs/cdrom/dvd"), "*", SearchOption.AllDirectories))
                File.Copy(f, f.Replace(Path.Combine(Root, "stubs/cdrom/dvd"), disc));
            // The patch runs on the copy before it is mounted, so the sample disc itself is never
            // changed.
            patch?.Invoke(disc);
            // The script runs a shell that prints "in" and then blocks on read, which holds the
            // disc in until a line is written to it.
            ProcessStartInfo start = new ProcessStartInfo("bash", string.Join(" ", Path.Combine(Root, "stubs/cdrom/insert"),
                size == null ? "" : "-s " + size, disc, mnt, "sh -c 'echo in; read x'"));
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            // Both values are saved here so the finally block can put them back even when body
            // fails.
            string drives = Environment.GetEnvironmentVariable("CDROM_MOUNT"), here = Environment.CurrentDirectory;
            using (Process insert = Process.Start(start))
            {
                try
                {
                    // Reading "in" waits until the command under the insert script has started.
                    Assert.Equal("in", insert.StandardOutput.ReadLine());
                    // The new mount is put in front of the existing colon-separated list.
                    Environment.SetEnvironmentVariable("CDROM_MOUNT", mnt + ":" + drives);
                    body();
                }
                finally
                {
                    // Restored before the disc is released, so no later code sees a drive that is
                    // about to go away.
                    Environment.SetEnvironmentVariable("CDROM_MOUNT", drives);
                    Environment.CurrentDirectory = here;
                    // The empty line ends the waiting read; the process is awaited before the work
                    // folder is deleted.
                    insert.StandardInput.WriteLine();
                    insert.WaitForExit();
                    Directory.Delete(work, true);
                }
            }
        }

        /// <summary>
        /// Replaces one byte in place and returns the changed bytes; an offset past the end throws
        /// IndexOutOfRangeException before anything is written.
        /// </summary>
        private static byte[] Patch(string file, int offset, byte value)
        {
            byte[] data = File.ReadAllBytes(file);
            data[offset] = value;
            File.WriteAllBytes(file, data);
            return data;
        }

        /// <summary>
        /// Each row becomes its cell values joined by '|', leaving out the grid's new-row
        /// placeholder; a null cell joins as empty text.
        /// </summary>
        private static string[] Rows(Form form, string grid)
        {
            return Ui.Get<DataGridView>(form, grid).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
        }

        /// <summary>
        /// Keeps the caller's order, so assertions on its result check order as well as membership.
        /// </summary>
        private static string[] Checked(Form form, params string[] boxes)
        {
            return boxes.Where(b => Ui.Get<CheckBox>(form, b).Checked).ToArray();
        }

        /// <summary>
        /// The eight region boxes come first; the region test takes exactly those with Take(8).
        /// </summary>
        private static readonly string[] Boxes =
        {
            "cb_regions_1", "cb_regions_2", "cb_regions_3", "cb_regions_4", "cb_regions_5", "cb_regions_6", "cb_regions_7", "cb_regions_8",
            "cb_ntsc", "cb_pal", "cb_widescreen", "cb_16x9", "cb_panscan", "cb_2D",
            "ft_gallery", "ft_games", "ft_dvdromcontent", "ft_commentary", "ft_prodnotesbios", "ft_closedcaptioned", "ft_trailers", "ft_bonus", "ft_featurettes"
        };

        private static string Header(Form form) => Ui.Get<RichTextBox>(form, "richTextBox1").Text;

        private static string Runtime(Form form) => Ui.Get<MaskedTextBox>(form, "runningtime").Text;

        /// <summary>
        /// Top-level titles only, with " [x]" marking the checked ones, such as the feature title
        /// after a full scan.
        /// </summary>
        private static string[] Titles(Form form) =>
            Ui.Get<TreeView>(form, "treeView1").Nodes.Cast<TreeNode>().Select(n => n.Text + (n.Checked ? " [x]" : "")).ToArray();

        /// <summary>
        /// Runs once without and once with the plugin API, and both must fill the window the same
        /// way.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FullScanFillsTheWindowAsTheDiscSays(bool plugin)
        {
            Ui.Run(() =>
            {
                using (Form form = Open(plugin))
                {
                    Choose(form, "DVD");
                    // The only message during the scan is the companion-program notice, answered
                    // with OK.
                    Assert.Equal(new[] { "Notice - companion program missing.: AlreTro Works Best if either AnyDVD or DVDFab Passkey is Running. OK Cancel " },
                        Scan(form, "go_scan2_Click"));
                    Assert.StartsWith("Disc is SL DVD: DiscID = ", Header(form));
                    Assert.Contains("Disc Regions: [ 1,2,4 ]\r\nNumber Of Volumes = 1 ,Number Of Titles = 3.", Header(form));
                    // Title 1 is the longest title and the only one checked after the scan.
                    Assert.Equal(new[] { "Title 1 (01:45:30) [x]", "Title 2 (00:02:10)", "Title 3 (00:25:00)" }, Titles(form));
                    TreeNode title3 = Ui.Get<TreeView>(form, "treeView1").Nodes[2];
                    Assert.Contains("Aspect Ratio = 4:3", title3.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Assert.Equal(new[] { "Language = English", "Extention = VisuallyImpaired", "Audio Format = AC3" },
                        title3.Nodes["Audio Stream 2"].Nodes.Cast<TreeNode>().Take(3).Select(n => n.Text));
                    Assert.Equal(new[]
                    {
                        "English|Dolby Digital EX|6.1 (Discrete)", "English|DTS ES|6.1 (Discrete)", "French|Dolby Digital|2-Channel Stereo",
                        "English|Dolby Digital|2-Channel Stereo", "Audio Descriptive|Dolby Digital|2-Channel Stereo"
                    }, Rows(form, "audio"));
                    Assert.Equal(new[] { "English", "Spanish", "German" }, Rows(form, "subtitles"));
                    // An empty log means the scan skipped no title.
                    Assert.Equal("", Form.logText);
                    Assert.Equal(new[]
                    {
                        "cb_regions_1", "cb_regions_2", "cb_regions_4", "cb_ntsc", "cb_widescreen", "cb_16x9", "cb_2D",
                        "ft_gallery", "ft_games", "ft_dvdromcontent", "ft_commentary", "ft_prodnotesbios", "ft_closedcaptioned", "ft_trailers", "ft_featurettes"
                    }, Checked(form, Boxes));
                    // The box shows 01:45:30, the checked title's time, while the built record
                    // holds 106: 105 minutes plus 30 seconds, rounded up.
                    Assert.Equal("01:45:30", Runtime(form));
                    AlreTro.DVD built = Ui.Get<AlreTro.DVD>(form, "newDVD");
                    Assert.Equal("106", built.RunTime);
                    Assert.Equal("true", built.MediaTypes.MediaTypeDVD);
                    form.Close();
                }
            });
        }

        /// <summary>
        /// Cancel on the one message stops the quick scan before it changes anything; OK runs it
        /// without listing titles.
        /// </summary>
        [Fact]
        public void QuickScanStopsOnCancelAndOtherwiseSkipsOnlyTheTitleWalk()
        {
            Ui.Run(() =>
            {
                using (Form form = Open(false))
                {
                    Choose(form, "DVD");
                    Ui.Get<TextBox>(form, "author").Text = "kept";
                    Assert.Single(Scan(form, "goScan_Click", DialogResult.Cancel));
                    // The author text survives the cancelled scan and is cleared by the scan that
                    // goes ahead.
                    Assert.Equal("kept", Ui.Get<TextBox>(form, "author").Text);
                    Assert.Equal("", Header(form));

                    Assert.Single(Scan(form, "goScan_Click"));
                    Assert.Equal("", Ui.Get<TextBox>(form, "author").Text);
                    Assert.Contains("Disc Regions: [ 1,2,4 ]", Header(form));
                    // No titles are listed, so the runtime stays 00:00:00 and the built record
                    // holds "0".
                    Assert.Empty(Titles(form));
                    // Only the region and disc-content boxes get set; the video boxes need the
                    // title walk.
                    Assert.Equal(new[] { "cb_regions_1", "cb_regions_2", "cb_regions_4", "ft_gallery", "ft_games", "ft_dvdromcontent" }, Checked(form, Boxes));
                    Assert.Equal("00:00:00", Runtime(form));
                    Assert.Equal("0", Ui.Get<AlreTro.DVD>(form, "newDVD").RunTime);
                    form.Close();
                }
            });
        }

        [Fact]
        public void ComputeRuntimeFollowsTheCheckedTitles()
        {
            Ui.Run(() =>
            {
                using (Form form = Open(false))
                {
                    Choose(form, "DVD");
                    Scan(form, "go_scan2_Click");
                    TreeView tree = Ui.Get<TreeView>(form, "treeView1");
                    // button2 expands the title nodes and button3 collapses them again.
                    Ui.Click(form, "button2_Click");
                    Assert.True(tree.Nodes[0].IsExpanded);
                    Ui.Click(form, "button3_Click");
                    Assert.False(tree.Nodes[0].IsExpanded);

                    // After the flip, Titles 2 and 3 are checked: 00:02:10 + 00:25:00 = 00:27:10.
                    Ui.Click(form, "reverseCheck_Click");
                    Ui.Click(form, "computeRunTime_Click");
                    Assert.Equal("00:27:10", Runtime(form));
                    // The video boxes follow the checked titles; with Title 3 checked, the
                    // pan-scan box is set too.
                    Assert.Equal(new[] { "cb_ntsc", "cb_widescreen", "cb_16x9", "cb_panscan" }, Checked(form, "cb_ntsc", "cb_pal", "cb_widescreen", "cb_16x9", "cb_panscan"));

                    // Titles 1 and 3: 01:45:30 + 00:25:00 = 02:10:30, reached through menuItem8
                    // instead of the compute button.
                    tree.Nodes[0].Checked = true;
                    tree.Nodes[1].Checked = false;
                    Ui.Click(form, "menuItem8_Click");
                    Assert.Equal("02:10:30", Runtime(form));

                    // With nothing checked, the sum is zero and every video box is cleared.
                    Ui.Click(form, "uncheckAll_Click");
                    Ui.Click(form, "computeRunTime_Click");
                    Assert.Equal("00:00:00", Runtime(form));
                    Assert.Empty(Checked(form, "cb_ntsc", "cb_widescreen", "cb_16x9", "cb_panscan"));

                    // All three: 01:45:30 + 00:02:10 = 01:47:40, then + 00:25:00 = 02:12:40.
                    Ui.Click(form, "checkAll_Click");
                    Ui.Click(form, "computeRunTime_Click");
                    Assert.Equal("02:12:40", Runtime(form));
                    form.Close();
                }
            });
        }

        [Fact]
        public void DriveListNamesEachOpticalDriveAtStartAndOnDropDown()
        {
            Ui.Run(() =>
            {
                using (Form form = Open(false))
                {
                    ComboBox drives = Ui.Get<ComboBox>(form, "comboBox1");
                    string[] cdroms = DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.CDRom)
                        .Select(d => d.RootDirectory + "(" + d.VolumeLabel + ")").ToArray();
                    Assert.Equal(2, cdroms.Length);
                    Assert.Equal(cdroms, drives.Items.Cast<object>().Select(o => o.ToString()));
                    Assert.Equal(0, drives.SelectedIndex);
                    // A stale item is put in so the drop-down can be seen to rebuild the list
                    // rather than add to it.
                    drives.Items.Clear();
                    drives.Items.Add("gone");
                    Ui.Call(form, "comboBox1_DropDown", drives, EventArgs.Empty);
                    Assert.Equal(cdroms, drives.Items.Cast<object>().Select(o => o.ToString()));
                    Assert.Equal(0, drives.SelectedIndex);
                    form.Close();
                }
            });
        }

        /// <summary>
        /// Each case swaps the VIDEO_TS folder for a marker file and may set the reported size with
        /// -s; the header text, media type and layer count must follow. A size of 4712000000 gives
        /// the undecided "DL if +R, otherwise SL" case with layers "Unknown".
        /// </summary>
        [Theory]
        [InlineData(null, null, "Disc is SL DVD: ", "DVD", "SL")]
        [InlineData(null, "4712000000", "Disc is DL if +R, otherwise SL DVD: ", "DVD", "Unknown")]
        [InlineData(null, "8G", "Disc is DL DVD: ", "DVD", "DL")]
        [InlineData("bdmv/index.bdmv", null, "Disc is SL Bluray: ", "BD", "SL")]
        [InlineData("bdmv/index.bdmv", "30G", "Disc is DL Bluray: ", "BD", "DL")]
        [InlineData("adv_obj/discid.dat", null, "Disc is SL HDDVD: ", "HDDVD", "SL")]
        public void DeterminDiscTellsTheTypeByMarkerFileAndTheLayersBySize(string marker, string size, string text, string media, string layers)
        {
            Insert("DISC", size, disc =>
            {
                // With no marker the copy stays an ordinary DVD and only the size changes.
                if (marker == null)
                    return;
                Directory.Delete(Path.Combine(disc, "VIDEO_TS"), true);
                Directory.CreateDirectory(Path.Combine(disc, Path.GetDirectoryName(marker)));
                File.WriteAllText(Path.Combine(disc, marker), "");
            }, () => Ui.Run(() =>
            {
                using (Form form = Open(false))
                {
                    // The drive is taken straight from DriveInfo by its mount name, so the
                    // drop-down is not involved.
                    DriveInfo drive = DriveInfo.GetDrives().Single(d => d.Name.EndsWith("/DISC/"));
                    Ui.Call(form, "DeterminDisc", drive);
                    DiscInfo info = Ui.Get<DiscInfo>(form, "discinfo");
                    Assert.Equal(text, Header(form));
                    Assert.Equal(media, info.MediaType);
                    Assert.Equal(layers, info.Layers);
                    form.Close();
                }
            }));
        }

        /// <summary>
        /// Writes mask into byte 0x23 of VIDEO_TS.IFO. 0xFF has every bit set and must give
        /// "None.", while 0x7D leaves only the bits worth 0x02 and 0x80 clear and must give regions
        /// 2 and 8.
        /// </summary>
        [Theory]
        [InlineData(0xFF, "None.", new string[0])]
        [InlineData(0x7D, "2,8", new[] { "cb_regions_2", "cb_regions_8" })]
        public void RegionTextListsThePlayableRegions(int mask, string text, string[] boxes)
        {
            Insert("REGIONS", null, disc => Patch(Path.Combine(disc, "VIDEO_TS/VIDEO_TS.IFO"), 0x23, (byte)mask), () => Ui.Run(() =>
            {
                using (Form form = Open(false))
                {
                    Choose(form, "REGIONS");
                    // The quick scan is enough here, since the regions are read without the title
                    // walk.
                    Scan(form, "goScan_Click");
                    Assert.Contains("Disc Regions: [ " + text + " ]", Header(form));
                    Assert.Equal(boxes, Checked(form, Boxes.Take(8).ToArray()));
                    form.Close();
                }
            }));
        }

        [Fact]
        public void TitleWithAnInvalidTimeIsSkipped()
        {
            Insert("BADTIME", null, disc =>
            {
                // Title 3's program chain: the minutes of its playback time become 75.
                string ifo = Path.Combine(disc, "VIDEO_TS/VTS_02_0.IFO");
                byte[] data = File.ReadAllBytes(ifo);
                // Reads four bytes at o as a big-endian 32-bit number.
                Func<int, int> at = o => (data[o] << 24) | (data[o + 1] << 16) | (data[o + 2] << 8) | data[o + 3];
                // The number at 0xCC counts 2048-byte sectors, so multiplying by 2048 gives a byte
                // offset in the file.
                int pgci = at(0xCC) * 2048;
                // The word 12 bytes into that table is the offset of the chain, and offset 5
                // within the chain is the byte written; 0x75 shows as 75 in the log text.
                Patch(ifo, pgci + at(pgci + 12) + 5, 0x75);
            }, () => Ui.Run(() =>
            {
                using (Form form = Open(false))
                {
                    Choose(form, "BADTIME");
                    Scan(form, "go_scan2_Click");
                    // The bad title is left out of the tree, logged with its time as read, and
                    // kept out of the runtime.
                    Assert.Equal(new[] { "Title 1 (01:45:30) [x]", "Title 2 (00:02:10)" }, Titles(form));
                    Assert.EndsWith(": Skipped Title 3 found with invalid time. (00:75:00)\r\n", Form.logText);
                    Assert.Equal("01:45:30", Runtime(form));
                    form.Close();
                }
            }));
        }

        /// <summary>
        /// Builds a time from its parts; each value is cut to a byte, so anything over 255 wraps.
        /// </summary>
        private static ParseIFO.DVD_Time_Type Time(int h, int m, int s)
        {
            ParseIFO.DVD_Time_Type time = new ParseIFO.DVD_Time_Type();
            time.hours = (byte)h;
            time.minutes = (byte)m;
            time.seconds = (byte)s;
            return time;
        }

        /// <summary>
        /// Each case offers two titles in turn: equal times keep title 1, one second more picks
        /// title 2, and 01:59:59 against 02:00:00 shows that hours count before minutes.
        /// </summary>
        [Theory]
        [InlineData(1, 30, 0, 1, 30, 0, 1)]
        [InlineData(1, 30, 0, 1, 30, 1, 2)]
        [InlineData(1, 59, 59, 2, 0, 0, 2)]
        [InlineData(2, 0, 0, 1, 59, 59, 1)]
        [InlineData(1, 30, 0, 1, 31, 0, 2)]
        public void PickMaxRuntimeKeepsTheEarlierTitleOnATie(int h1, int m1, int s1, int h2, int m2, int s2, int feature)
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    // args[2] holds the running maximum between the two calls, and the test reads
                    // the result back from that slot after the second call.
                    object[] args = { Time(h1, m1, s1), 1, Time(0, 0, 0) };
                    Ui.Call(form, "PickMaxRuntime", args);
                    args[0] = Time(h2, m2, s2);
                    args[1] = 2;
                    Ui.Call(form, "PickMaxRuntime", args);
                    Assert.Equal(feature, Ui.Get<int>(form, "featureTitle"));
                    ParseIFO.DVD_Time_Type max = (ParseIFO.DVD_Time_Type)args[2];
                    Assert.Equal(feature == 1 ? new[] { h1, m1, s1 } : new[] { h2, m2, s2 }, new int[] { max.hours, max.minutes, max.seconds });
                }
            });
        }

        /// <summary>
        /// Adds the first time into the second. In the first case 40 s + 30 s = 70 s, which carries
        /// 1 minute and leaves 10 s; 59 + 1 = 60 minutes then carries to 1 hour, giving 01:00:10.
        /// </summary>
        [Theory]
        [InlineData(0, 59, 40, 0, 0, 30, "01:00:10")]
        [InlineData(1, 30, 0, 0, 45, 0, "02:15:00")]
        [InlineData(0, 0, 50, 1, 0, 20, "01:01:10")]
        public void CalcRuntimeCarriesSecondsAndMinutes(int h1, int m1, int s1, int h2, int m2, int s2, string sum)
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    // The time to add comes first and the running total second; the total is read
                    // back from args[1].
                    object[] args = { Time(h2, m2, s2), Time(h1, m1, s1) };
                    Ui.Call(form, "CalcRuntime", args);
                    ParseIFO.DVD_Time_Type total = (ParseIFO.DVD_Time_Type)args[1];
                    Assert.Equal(sum, new ParseIFO().PlayBackTimeToString(ref total));
                }
            });
        }

        /// <summary>
        /// A lone unchecked title is classed by its length: 20 s gets no box, 45 s to 2:10 count as
        /// trailers, 3:45 to 14:00 as bonus, and 25:00 up to an hour as featurettes.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 20, null)]
        [InlineData(0, 0, 45, "ft_trailers")]
        [InlineData(0, 2, 10, "ft_trailers")]
        [InlineData(0, 3, 45, "ft_bonus")]
        [InlineData(0, 14, 0, "ft_bonus")]
        [InlineData(0, 25, 0, "ft_featurettes")]
        [InlineData(1, 0, 0, "ft_featurettes")]
        public void UncheckedTitlesAreClassedByLength(int h, int m, int s, string feature)
        {
            Ui.Run(() =>
            {
                using (Form form = Open(false))
                {
                    // Set by hand because no scan runs to set the disc type.
                    Ui.Set(form, "disctype", Form.VideoDiscType.DVD);
                    TreeNode node = Ui.Get<TreeView>(form, "treeView1").Nodes.Add("Title 1", "Title 1");
                    // The node's tag is the same shape the tests give a scanned title: its time,
                    // then a second slot left null here.
                    node.Tag = new object[] { Time(h, m, s), null };
                    Ui.Click(form, "computeRunTime_Click");
                    Assert.Equal(feature == null ? new string[0] : new[] { feature }, Checked(form, "ft_trailers", "ft_bonus", "ft_featurettes"));
                    // The title is unchecked, so it adds nothing to the running time.
                    Assert.Equal("00:00:00", Runtime(form));
                    form.Close();
                }
            });
        }

        /// <summary>
        /// Each case gives one file name, or a folder name after "dir:", and the single flag it
        /// must raise; an ordinary title VOB must raise none.
        /// </summary>
        [Theory]
        [InlineData("VIDEO_TS/GALLERY.VOB", "features.FEATURE_Gallery")]
        [InlineData("EXTRAS/Trailer1.vob", "features.FEATURE_Trailer")]
        [InlineData("BONUS.IFO", "features.FEATURE_BonusTrailers")]
        [InlineData("Digital_Copy.txt", "features.FEATURE_DigitalCopy")]
        [InlineData("ANAGLYPH.IFO", "video.Dim3DAnaglyph")]
        [InlineData("PC/SETUP.EXE", "features.FEATURE_DVDROMContent")]
        [InlineData("CLIP.MP4", "features.FEATURE_DVDROMContent")]
        [InlineData("dir:HTML", "features.FEATURE_DVDROMContent")]
        [InlineData("dir:UltraViolet", "features.FEATURE_DigitalCopy")]
        [InlineData("dir:GAMES", "features.FEATURE_InteractiveGame")]
        [InlineData("dir:movieIQ", "features.FEATURE_Other")]
        [InlineData("MOVIEIQ.DAT", "features.FEATURE_Other")]
        [InlineData("VIDEO_TS/VTS_01_1.VOB", null)]
        public void LookForFeaturesOnDiscReadsFileAndFolderNames(string name, string flag)
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    Ui.Set(form, "disctype", Form.VideoDiscType.DVD);
                    DiscInfo info = Ui.Get<DiscInfo>(form, "discinfo");
                    ArrayList files = new ArrayList(), folders = new ArrayList();
                    // The "dir:" prefix sends the name to the folder list instead of the file
                    // list.
                    if (name.StartsWith("dir:")) folders.Add(name.Substring(4)); else files.Add(name);
                    Ui.Call(form, "LookForFeaturesOnDisc", info, files, folders);
                    // Collects, by reflection over the public fields of features and video, every
                    // flag that is a true bool or the string "movieIQ\r\n".
                    string[] set = new[] { "features", "video" }.SelectMany(part =>
                    {
                        object o = info.GetType().GetField(part).GetValue(info);
                        return o.GetType().GetFields().Where(f => f.GetValue(o) is bool b ? b : f.GetValue(o) is string t && t == "movieIQ\r\n")
                            .Select(f => part + "." + f.Name);
                    }).Where(f => f != "video.Dim2D").ToArray();
                    Assert.Equal(flag == null ? new string[0] : new[] { flag }, set);
                }
            });
        }

        /// <summary>
        /// The country goes in args[0], and args[1] starts at -1 and stays -1 when no region lists
        /// it, as for Atlantis; France and Japan share region 2.
        /// </summary>
        [Theory]
        [InlineData("United States", 1)]
        [InlineData("France", 2)]
        [InlineData("Japan", 2)]
        [InlineData("Taiwan", 3)]
        [InlineData("Australia", 4)]
        [InlineData("India", 5)]
        [InlineData("China", 6)]
        [InlineData("Atlantis", -1)]
        public void GetRegionFromCountryFindsTheFirstRegionListingIt(string country, int region)
        {
            Ui.Run(() =>
            {
                using (Form form = new Form())
                {
                    object[] args = { country, -1 };
                    Ui.Call(form, "GetRegionFromCountry", args);
                    Assert.Equal(region, args[1]);
                }
            });
        }

        /// <summary>
        /// en-GB and de-DE map to their listed countries, while fr-FR, whose country is not listed,
        /// and the neutral en both fall back to United States.
        /// </summary>
        [Theory]
        [InlineData("en-GB", "United Kingdom")]
        [InlineData("de-DE", "Germany")]
        [InlineData("fr-FR", "United States")]
        [InlineData("en", "United States")]
        public void GetCountryFromCultureInfoTakesTheListedCountryOfTheCulture(string culture, string country)
        {
            Ui.Run(() =>
            {
                // Saved because the thread's cultures carry over to later code on this thread.
                CultureInfo was = Thread.CurrentThread.CurrentCulture, wasUI = Thread.CurrentThread.CurrentUICulture;
                try
                {
                    using (Form form = new Form())
                    {
                        // A short fixed list replaces the form's own, so the fallback cases are
                        // known.
                        Ui.Set(form, "countrylist", new ArrayList { "Germany", "United Kingdom", "United States" });
                        // Mono's Application.CurrentCulture gives the UI culture.
                        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                        object[] args = { "" };
                        Ui.Call(form, "GetCountryFromCultureInfo", args);
                        Assert.Equal(country, args[0]);
                    }
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = was;
                    Thread.CurrentThread.CurrentUICulture = wasUI;
                }
            });
        }

        /// <summary>
        /// The box time is turned into whole minutes, with 30 seconds rounding up: 01:45:10 gives
        /// 105, 01:45:30 gives 106, and 00:29:59 gives 30.
        /// </summary>
        [Theory]
        [InlineData("01:45:10", "105")]
        [InlineData("01:45:30", "106")]
        [InlineData("00:29:59", "30")]
        public void BuildDVDRoundsTheRunningTimeToWholeMinutes(string time, string minutes)
        {
            Ui.Run(() =>
            {
                using (Form form = Open(false))
                {
                    Ui.Get<MaskedTextBox>(form, "runningtime").Text = time;
                    object[] args = { new AlreTro.DVD() };
                    Ui.Call(form, "BuildDVD", args);
                    Assert.Equal(minutes, ((AlreTro.DVD)args[0]).RunTime);
                    form.Close();
                }
            });
        }
    }
}
