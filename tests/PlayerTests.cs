/*
 * Drives the player's main window on the disc in the drive by calling its own event handlers and
 * its key and mouse overrides. The tests read back the media player control's state, the DVD
 * navigator's location and registers, and the window's private fields. WithWindow frames every
 * test: it resets shared static state, opens the window with the wanted drive, runs the test and
 * closes every message left open. Messages both reports and closes the open messages, so each
 * check sees only the messages raised since the previous call. DirectShow tests first switch
 * players with ToDirectShow and then start the disc, because navigation, caption and menu checks
 * need a playing disc.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DirectShowLib.Dvd;
using Xunit;
using Window = global::DVDInfo.DVDInfo;

namespace Tests
{
    /// <summary>
    /// Playing the disc in the drive with the media player and the DirectShow player, with the
    /// sample DVD and Blu-ray that tests/run inserts.
    /// </summary>
    public class PlayerTests
    {
        // Opens the window on its own with the drive of the given disc selected, runs the test,
        // and closes the window and every message it left.
        private static void WithWindow(string disc, Action<Window> test)
        {
            Ui.Run(() =>
            {
                // This static state outlives a window, so it is reset here to let each test start
                // as on a fresh launch.
                Window.DVDProAPI = null;
                AlreTro.AlreTro.clientofShared = false;
                // Cleared so that an image left by a photo test is not taken up by the next
                // window.
                Clipboard.Clear();
                using (Window form = new Window())
                {
                    form.Show();
                    // Lets the window process its startup messages before the drive list is
                    // searched.
                    Ui.Pump();
                    ComboBox drives = Ui.Get<ComboBox>(form, "comboBox1");
                    // Selects the entry whose text contains "/DVD/" or "/BLURAY/". If several
                    // entries match, the last one wins. If none matches, the window's own
                    // selection stays.
                    for (int i = 0; i < drives.Items.Count; i++)
                        if (drives.Items[i].ToString().Contains("/" + disc + "/"))
                            drives.SelectedIndex = i;
                    try
                    {
                        test(form);
                    }
                    finally
                    {
                        // Placed in finally so that a failing assertion still closes any leftover
                        // messages before the window is closed.
                        Messages();
                        form.Close();
                    }
                }
            });
        }

        // The modeless messages (myMSG) now open, as "caption: text"; closes them.
        private static List<string> Messages()
        {
            List<string> seen = new List<string>();
            // The forms are copied first, because closing a form removes it from
            // Application.OpenForms while that collection is being enumerated.
            foreach (Form open in new List<Form>(OpenForms()))
            {
                if (open is AlreTro.TMsg msg)
                {
                    // The message's caption comes from its window title and its text from label1.
                    seen.Add(msg.Text + ": " + msg.label1.Text);
                    msg.Close();
                }
            }
            return seen;
        }

        private static IEnumerable<Form> OpenForms()
        {
            // Application.OpenForms is a non-generic collection. This iterator yields its items
            // typed as Form.
            foreach (Form open in Application.OpenForms)
                yield return open;
        }

        private static void Click(Window form, string handler)
        {
            Ui.Click(form, handler);
        }

        private static void ToDirectShow(Window form)
        {
            // The window starts on the media player, so a single switch lands on DirectShow. The
            // assertion fails if the window was already on DirectShow.
            Click(form, "playerSwitch_Click");
            Assert.Equal(".NET", Ui.Get<string>(form, "whichPlayer"));
        }

        // The key as the video window's message drain hands it to the window.
        private static void Key(Window form, Keys key)
        {
            Ui.Call(form, "OnKeyDown", new KeyEventArgs(key));
        }

        private static DvdPlaybackLocation2 Location(Window form)
        {
            DvdPlaybackLocation2 location;
            // Reads the current position from the DVD navigator, independently of what the caption
            // says.
            Ui.Get<IDvdInfo2>(form, "dvdInfo").GetCurrentLocation(out location);
            return location;
        }

        private static string Caption(Window form)
        {
            // Stays empty under the media player. On the DirectShow path it shows title, chapter,
            // time and, when not playing, the state.
            return form.playertime.Text;
        }

        private static bool Enabled(Window form, string menu)
        {
            return Ui.Get<MenuItem>(form, menu).Enabled;
        }

        [Fact]
        public void MediaPlayerPlaysPausesAndStopsTheDiscFromMenuAndLabel()
        {
            WithWindow("DVD", form =>
            {
                AxWMPLib.AxWindowsMediaPlayer player = form.axWindowsMediaPlayer1;
                Click(form, "menuPbackPlay_Click");
                Assert.Equal("Playing", player.status);
                Assert.EndsWith("/DVD/", player.currentMedia.name);
                // label11 toggles between states. Pausing hides the player's controls (uiMode
                // "none"), and playing again shows them (uiMode "full").
                Click(form, "label11_Click");
                Assert.Equal("Paused", player.status);
                Assert.Equal("none", player.uiMode);
                Click(form, "label11_Click");
                Assert.Equal("Playing", player.status);
                Assert.Equal("full", player.uiMode);
                Click(form, "menuPbackPause_Click");
                Assert.Equal("Paused", player.status);
                Click(form, "menuPbackStop_Click");
                Assert.Equal("Stopped", player.status);
                // The DVD menus are called only while playing.
                Click(form, "menuOptionTitleMenu_Click");
                // While stopped, the title menu call has no effect and the DVD domain stays empty.
                Assert.Equal("", player.dvd.domain);
                Click(form, "menuPbackPlay_Click");
                Click(form, "menuOptionRootMenu_Click");
                // While playing, the root menu takes the player into the title set menu.
                Assert.Equal("videoTitleSetMenu", player.dvd.domain);
                // The media player path never writes the caption.
                Assert.Equal("", Caption(form));
            });
        }

        [Fact]
        public void MediaPlayerPlaysTheBluRaysFirstStream()
        {
            WithWindow("BLURAY", form =>
            {
                Click(form, "menuPbackPlay_Click");
                Assert.Equal("Playing", form.axWindowsMediaPlayer1.status);
                // The source is the disc's first stream, 00000.m2ts.
                Assert.EndsWith("00000.m2ts", form.axWindowsMediaPlayer1.currentMedia.getItemInfo("SourceURL"));
            });
        }

        [Fact]
        public void DirectShowPlayerPlaysPausesAndStopsWithCaptionAndMenus()
        {
            WithWindow("DVD", form =>
            {
                ToDirectShow(form);
                Click(form, "menuPbackPlay_Click");
                // Two spaces separate the chapter from the time, and no state suffix is shown
                // while playing.
                Assert.Equal("DVD Title: 1 Chapter: 1  00:00:00", Caption(form));
                // While playing, Play is disabled and Pause and Next Chapter are enabled.
                Assert.False(Enabled(form, "menuPbackPlay"));
                Assert.True(Enabled(form, "menuPbackPause"));
                Assert.True(Enabled(form, "menuPbackNextChapt"));
                Click(form, "label11_Click");
                Assert.Equal("DVD Title: 1 Chapter: 1  00:00:00 (Paused)", Caption(form));
                // Pausing reverses Play and Pause, disables the root menu and offers frame step
                // forward.
                Assert.True(Enabled(form, "menuPbackPlay"));
                Assert.False(Enabled(form, "menuPbackPause"));
                Assert.False(Enabled(form, "menuOptionRootMenu"));
                Assert.True(Enabled(form, "menuPbackStepFw"));
                Click(form, "menuPbackStop_Click");
                Assert.Equal("DVD Title: 1 Chapter: 1  00:00:00 (Stopped)", Caption(form));
                // When stopped, Stop is disabled but Close DVD stays enabled.
                Assert.False(Enabled(form, "menuPbackStop"));
                Assert.True(Enabled(form, "menuFileCloseDVD"));
                // Play resumes where the disc stopped.
                Click(form, "nextchap_Click");
                Click(form, "menuPbackPlay_Click");
                Click(form, "menuPbackNextChapt_Click");
                Click(form, "menuPbackStop_Click");
                Click(form, "menuPbackPlay_Click");
                Assert.Equal(2, Location(form).ChapterNum);
                Assert.StartsWith("DVD Title: 1 Chapter: 2", Caption(form));
                Click(form, "menuOptionTitleMenu_Click");
                Click(form, "menuOptionRootMenu_Click");
                // Neither the title menu call nor the root menu call raises a message.
                Assert.Empty(Messages());
                List<string> boxes = Ui.Answering(DialogResult.OK, () => Click(form, "menuOptionVideoAttr_Click"));
                // The attributes box is answered OK, and its text must report a 16:9 picture.
                Assert.Contains("Aspect      : 16 : 9", Assert.Single(boxes));
                Click(form, "menuFileCloseDVD_Click");
                // Closing the DVD leaves mediaCtrl null, disables Close DVD and enables Play
                // again.
                Assert.Null(Ui.Get<object>(form, "mediaCtrl"));
                Assert.False(Enabled(form, "menuFileCloseDVD"));
                Assert.True(Enabled(form, "menuPbackPlay"));
            });
        }

        [Fact]
        public void PlayerSwitchGoesToDirectShowAndBackStoppingThePlayerLeft()
        {
            WithWindow("DVD", form =>
            {
                Click(form, "menuPbackPlay_Click");
                ToDirectShow(form);
                // Switching away from the media player stops it and hides it, and shows the
                // DirectShow picture box and the chapter label.
                Assert.Equal("Stopped", form.axWindowsMediaPlayer1.status);
                Assert.False(form.axWindowsMediaPlayer1.Visible);
                Assert.True(Ui.Get<PictureBox>(form, "pictureBox1").Visible);
                Assert.True(Ui.Get<Label>(form, "nextchap").Visible);
                // The menu item is labelled with the player that the switch leads to.
                Assert.Equal("Switch To Windows Media Player", Ui.Get<MenuItem>(form, "playerSwitch").Text);
                Click(form, "menuPbackPlay_Click");
                // A disc playing under DirectShow has a caption.
                Assert.NotEqual("", Caption(form));
                Click(form, "playerSwitch_Click");
                Assert.Equal("WMP", Ui.Get<string>(form, "whichPlayer"));
                // Switching back releases mediaCtrl, clears the caption, and hides the chapter
                // label and the Close DVD item that belong to DirectShow.
                Assert.Null(Ui.Get<object>(form, "mediaCtrl"));
                Assert.True(form.axWindowsMediaPlayer1.Visible);
                Assert.False(Ui.Get<Label>(form, "nextchap").Visible);
                Assert.False(Ui.Get<MenuItem>(form, "menuFileCloseDVD").Visible);
                Assert.Equal("", Caption(form));
                Assert.Equal("Switch To .NET Player", Ui.Get<MenuItem>(form, "playerSwitch").Text);
            });
        }

        [Fact]
        public void ChapterNavigationStopsAtTheTitlesFirstAndLastChapter()
        {
            WithWindow("DVD", form =>
            {
                ToDirectShow(form);
                Click(form, "menuPbackPlay_Click");
                Click(form, "prevchap_Click");
                // At chapter 1, Previous Chapter is refused with a message and the position does
                // not change.
                Assert.Equal(new[] { "Chapter Change: Prohibited Operation" }, Messages());
                Assert.Equal(1, Location(form).ChapterNum);
                // Title 2 of the sample has one chapter.
                Click(form, "nexttitle_Click");
                Assert.Equal(2, Location(form).TitleNum);
                Click(form, "menuPbackNextChapt_Click");
                Assert.Equal(new[] { "Chapter Change: Prohibited Operation" }, Messages());
                // Moves on to title 3, which has at least two chapters, so stepping forward and
                // back between chapters 1 and 2 raises no message.
                Click(form, "nexttitle_Click");
                Click(form, "nextchap_Click");
                Assert.Equal(2, Location(form).ChapterNum);
                Click(form, "menuPbackPrevChapt_Click");
                Assert.Equal(1, Location(form).ChapterNum);
                Assert.Empty(Messages());
            });
        }

        [Fact]
        public void TitleNavigationStopsAtTheDiscsFirstAndLastTitle()
        {
            WithWindow("DVD", form =>
            {
                ToDirectShow(form);
                Click(form, "menuPbackPlay_Click");
                // At title 1, Previous Title raises no message, unlike Previous Chapter at chapter
                // 1.
                Click(form, "prevtitle_Click");
                Assert.Empty(Messages());
                // The menu item and the label both step forward a title, and two steps reach title
                // 3, the last one.
                Click(form, "menuPBnextTitle_Click");
                Click(form, "nexttitle_Click");
                Assert.Equal(3, Location(form).TitleNum);
                Click(form, "nexttitle_Click");
                // One step past the last title is refused with a message, and the disc stays on
                // title 3.
                Assert.Equal(new[] { "Title Change: Prohibited Operation" }, Messages());
                Assert.Equal(3, Location(form).TitleNum);
                Click(form, "menuPBprevTitle_Click");
                Assert.Equal(2, Location(form).TitleNum);
            });
        }

        [Fact]
        public void SelectedTitleInTheTreePlaysFromItsFirstChapter()
        {
            WithWindow("DVD", form =>
            {
                // The tree as the scan fills it, one node a title named "Title N". A scan itself
                // would leave the DirectShow player unable to play under Mono: its CloseInterfaces
                // stops at ReleaseComObject, keeping dvdCtrl but not mediaCtrl.
                TreeView tree = Ui.Get<TreeView>(form, "treeView1");
                for (int title = 1; title <= 3; title++)
                    tree.Nodes.Add("Title " + title, "Title " + title + " (0:00:10)");
                Ui.Get<RichTextBox>(form, "richTextBox1").Text = "DiscID = 1";
                ToDirectShow(form);
                Click(form, "menuPbackPlay_Click");
                Assert.True(Enabled(form, "menuSelectedTitle"));
                // With no node selected, the handler shows a warning and the position does not
                // change.
                tree.SelectedNode = null;
                Click(form, "menuSelectedTitle_Click");
                Assert.Equal(new[] { "Warning: No Title Selected." }, Messages());
                tree.SelectedNode = tree.Nodes["Title 3"];
                Click(form, "menuSelectedTitle_Click");
                // The node keyed "Title 3" plays title 3 from its first chapter.
                Assert.Equal(3, Location(form).TitleNum);
                Assert.Equal(1, Location(form).ChapterNum);
                Assert.Empty(Messages());
            });
        }

        [Fact]
        public void KeysDriveTheDirectShowPlayer()
        {
            WithWindow("DVD", form =>
            {
                ToDirectShow(form);
                // Before the first play only P counts.
                Key(form, Keys.D1);
                // playState stays Init, because 1 is ignored until P starts the disc.
                Assert.Equal("Init", Ui.Get<object>(form, "playState").ToString());
                Key(form, Keys.P);
                Assert.EndsWith("00:00:00", Caption(form));
                Key(form, Keys.N);
                Key(form, Keys.N);
                Key(form, Keys.R);
                // After N, N and R, the disc is on chapter 2.
                Assert.Equal(2, Location(form).ChapterNum);
                Key(form, Keys.A);
                // A pauses the disc.
                Assert.EndsWith("(Paused)", Caption(form));
                Key(form, Keys.D1);
                Key(form, Keys.Space);
                // While paused, pressing 1 and then Space leaves the time code at frame 2.
                Assert.Equal(2, Location(form).TimeCode.bFrames);
                Key(form, Keys.F);
                // F sets the window's fullScreen flag, and Escape clears it.
                Assert.True(Ui.Get<bool>(form, "fullScreen"));
                Key(form, Keys.Escape);
                Assert.False(Ui.Get<bool>(form, "fullScreen"));
                Key(form, Keys.S);
                // S stops the disc.
                Assert.EndsWith("(Stopped)", Caption(form));
            });
        }

        private static int SelectedButton(Window form)
        {
            SPRMArray registers = new SPRMArray();
            Ui.Get<IDvdInfo2>(form, "dvdInfo").GetAllSPRMs(ref registers);
            // The highlighted button number is held from bit 10 upward, so the shift gives it
            // directly. For example, 0x0800 >> 10 gives button 2.
            return registers.sprms[8] >> 10;
        }

        private static string MenuMode(Window form)
        {
            // Returns the name of the field's value: "No" outside a menu and "Buttons" inside one.
            return Ui.Get<object>(form, "menuMode").ToString();
        }

        // The caption moves with the DVD events that the window's message loop hands to WndProc;
        // the chapter and title handlers do not write it themselves.
        [Fact]
        public void DirectShowCaptionFollowsChapterAndTitleThroughTheDvdEvents()
        {
            WithWindow("DVD", form =>
            {
                ToDirectShow(form);
                Click(form, "menuPbackPlay_Click");
                Click(form, "menuPbackNextChapt_Click");
                // DVD events reach the caption only through the message loop, so it is pumped
                // before each check.
                Ui.Pump();
                Assert.StartsWith("DVD Title: 1 Chapter: 2  ", Caption(form));
                Click(form, "menuPBnextTitle_Click");
                Ui.Pump();
                Assert.StartsWith("DVD Title: 2 Chapter: 1  ", Caption(form));
            });
        }

        [Fact]
        public void DirectShowCaptionRunsWithTheTimeWhilePlayingOnly()
        {
            WithWindow("DVD", form =>
            {
                ToDirectShow(form);
                Click(form, "menuPbackPlay_Click");
                Assert.EndsWith("  00:00:00", Caption(form));
                // After 2.3 s of playing, the pattern accepts either 01 or 02 seconds, since it
                // depends on when the first second ticks over.
                Ui.Pump(2300);
                Assert.Matches("  00:00:0[12]$", Caption(form));
                Click(form, "menuPbackPause_Click");
                string paused = Caption(form);
                Ui.Pump(1300);
                // While paused, the caption stays the same for 1.3 s because the time stops with
                // the disc.
                Assert.Equal(paused, Caption(form));
            });
        }

        // Outside a menu the arrow keys do nothing; the root menu's buttons take the arrows and
        // Return, the title menu's a mouse click, and either leaves the menu for the title.
        [Fact]
        public void MenuButtonsTakeTheArrowKeysReturnAndTheMouseOnlyInAMenu()
        {
            WithWindow("DVD", form =>
            {
                ToDirectShow(form);
                Key(form, Keys.P);
                Key(form, Keys.Down);
                Ui.Pump();
                // Down outside a menu leaves menuMode at No.
                Assert.Equal("No", MenuMode(form));
                Key(form, Keys.Home);
                Ui.Pump();
                // Home opens the root menu, whose buttons then take the arrow keys.
                Assert.Equal("Buttons", MenuMode(form));
                Key(form, Keys.Down);
                Key(form, Keys.Right);
                Key(form, Keys.Up);
                // Down, Right and Up from the first highlight end on button 2.
                Assert.Equal(2, SelectedButton(form));
                Key(form, Keys.Return);
                Ui.Pump();
                // Return activates the button and leaves the menu for the title.
                Assert.Equal("No", MenuMode(form));
                Key(form, Keys.Down);
                // Once out of the menu, Down no longer moves the highlight.
                Assert.Equal(2, SelectedButton(form));
                Key(form, Keys.M);
                Ui.Pump();
                // M opens the title menu. A mouse move to (40, 30) keeps button mode, and a left
                // press at the same point leaves the menu for title 1, chapter 1.
                Ui.Call(form, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 40, 30, 0));
                Assert.Equal("Buttons", MenuMode(form));
                Ui.Call(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 40, 30, 0));
                Ui.Pump();
                Assert.Equal("No", MenuMode(form));
                Assert.StartsWith("DVD Title: 1 Chapter: 1  ", Caption(form));
                Assert.Empty(Messages());
            });
        }

        [Fact]
        public void KeysPlayPauseAndStopTheMediaPlayer()
        {
            WithWindow("DVD", form =>
            {
                Key(form, Keys.P);
                Assert.Equal("Playing", form.axWindowsMediaPlayer1.status);
                Key(form, Keys.A);
                Assert.Equal("Paused", form.axWindowsMediaPlayer1.status);
                Key(form, Keys.S);
                Assert.Equal("Stopped", form.axWindowsMediaPlayer1.status);
            });
        }

        // A rubber band of width by height on the paused video, drawn in the media player or in
        // the DirectShow video window (whose mouse messages reach the window, relative to the
        // video).
        [Theory]
        [InlineData("WMP", 200, 150, "1.33:1 = ( 4:3 )")]
        [InlineData(".NET", 160, 90, "1.78:1 = ( 16:9 )")]
        [InlineData("WMP", 185, 100, "1.85:1 = ( 37:20 )")]
        [InlineData(".NET", 220, 100, "2.20:1 = ( 11:5 )")]
        [InlineData("WMP", 235, 100, "2.35:1 = ( 47:20 )")]
        [InlineData(".NET", 300, 100, "2:39:1 = (160:67)")]
        [InlineData("WMP", 100, 100, null)]
        [InlineData(".NET", 182, 100, "1.78:1 = ( 16:9 )")]
        public void RubberBandOnPausedVideoSnapsTheAspectRatio(string player, int width, int height, string expected)
        {
            WithWindow("DVD", form =>
            {
                if (player == ".NET")
                    ToDirectShow(form);
                Click(form, "menuPbackPlay_Click");
                Click(form, "menuPbackPause_Click");
                ComboBox aspect = Ui.Get<ComboBox>(form, "combo_aspect");
                // Set to the first entry so that a refused band can be seen to leave the selection
                // unchanged.
                aspect.SelectedIndex = 0;
                Control target = player == "WMP" ? (Control)form.axWindowsMediaPlayer1 : form;
                // The press is at (10, 10), one move goes halfway and the release is at (10 +
                // width, 10 + height), so the band's ratio is width over height. For example, 200
                // / 150 = 1.33 gives 4:3.
                Ui.Call(target, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Ui.Call(target, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 10 + width / 2, 10 + height / 2, 0));
                Ui.Call(target, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 10 + width, 10 + height, 0));
                Ui.Call(target, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10 + width, 10 + height, 0));
                if (expected == null)
                {
                    // A square band, with ratio 1.0, sets no aspect ratio and leaves the first
                    // entry selected.
                    Assert.Equal(new[] { "Invalid value.: Aspect Ratio Not Set." }, Messages());
                    Assert.Equal(0, aspect.SelectedIndex);
                }
                else
                {
                    // Otherwise the message and the combo box both show the snapped entry. For
                    // example, 182 / 100 = 1.82 snaps to 16:9, and 300 / 100 = 3.0 gives the
                    // widest entry.
                    Assert.Equal(new[] { "Success.: Aspect Ratio Set to: " + expected }, Messages());
                    Assert.Equal(expected, aspect.SelectedItem);
                }
            });
        }

        // Types the name in the Save As dialog and presses its Save button, as a user would (Mono's
        // managed dialog keeps them in fields of its own).
        private static void SavingAs(SaveFileDialog dialog, string file, Action action)
        {
            // The dialog's name box and Save button are private instance fields of FileDialog.
            const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic;
            using (Timer timer = new Timer())
            {
                // A Windows Forms timer ticks on the UI thread, including inside a modal dialog's
                // loop, so it can fill in the dialog that opens while action runs.
                timer.Interval = 100;
                timer.Tick += (s, e) =>
                {
                    foreach (Form open in new List<Form>(OpenForms()))
                    {
                        // Only a modal form titled "Save As" is filled in. Each tick looks again
                        // for as long as the dialog is open.
                        if (open.Modal && open.Text == "Save As")
                        {
                            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Own).GetValue(dialog)).Text = file;
                            ((Button)typeof(FileDialog).GetField("openSaveButton", Own).GetValue(dialog)).PerformClick();
                        }
                    }
                };
                // The timer is started before action, because the dialog opens during action and
                // blocks until it closes.
                timer.Start();
                action();
            }
        }

        // A key that leaves full screen before the capture also ends the wait for the image.
        [Theory]
        [InlineData("WMP")]
        [InlineData(".NET")]
        public void ScenePhotoLeftByAKeyStopsWaitingForTheImage(string player)
        {
            WithWindow("DVD", form =>
            {
                if (player == ".NET")
                    ToDirectShow(form);
                Click(form, "menuPbackPlay_Click");
                Click(form, "menuPbackPause_Click");
                // The photo click enters full screen and starts the photoclick timer, which waits
                // for the image.
                Click(form, "scenephoto_Click");
                Assert.True(Ui.Get<Timer>(form, "photoclick").Enabled);
                Control target = player == "WMP" ? (Control)form.axWindowsMediaPlayer1 : form;
                // The key goes to the media player control or to the window, depending on which
                // player is showing the video.
                Ui.Call(target, "OnKeyDown", new KeyEventArgs(Keys.X));
                // Neither player's full-screen flag stays set, and the wait for the image has
                // stopped.
                Assert.False(form.axWindowsMediaPlayer1.fullScreen || Ui.Get<bool>(form, "fullScreen"));
                Assert.False(Ui.Get<Timer>(form, "photoclick").Enabled);
            });
        }

        // The image that the print-screen key puts on the clipboard while the video is full
        // screen waits for a file name, and another extension than .bmp, .jpg or .png writes
        // nothing. Mono's X11 clipboard hands no image back (Clipboard.GetImage gives null), so
        // the three formats themselves cannot be saved here.
        [Fact]
        public void ScenePhotoWaitsForTheClipboardImageAndWritesNothingForAnotherExtension()
        {
            // A .gif name outside the test folders, which must not exist once the window has
            // closed.
            string file = Path.Combine(Path.GetTempPath(), "scene" + Guid.NewGuid().ToString("N") + ".gif");
            WithWindow("DVD", form =>
            {
                Click(form, "menuPbackPlay_Click");
                Click(form, "menuPbackPause_Click");
                Click(form, "scenephoto_Click");
                Assert.True(form.axWindowsMediaPlayer1.fullScreen);
                // Full screen holds through 0.6 s with no image on the clipboard.
                Ui.Pump(600);
                Assert.True(form.axWindowsMediaPlayer1.fullScreen);
                SavingAs(Ui.Get<SaveFileDialog>(form, "saveFileDialog1"), file, () =>
                {
                    // The image reaches the clipboard while SavingAs is waiting, so the Save As
                    // dialog that follows gets the .gif name.
                    Clipboard.SetImage(new Bitmap(32, 18));
                    Ui.Pump(1500);
                });
                // After saving, full screen has ended and the dialog keeps the typed name, even
                // though no file is written.
                Assert.False(form.axWindowsMediaPlayer1.fullScreen);
                Assert.Equal(file, Ui.Get<SaveFileDialog>(form, "saveFileDialog1").FileName);
            });
            Assert.False(File.Exists(file));
        }
    }
}
