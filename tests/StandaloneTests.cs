/*
 * Opens the DVDInfo window with no host, as it runs standalone, and checks its grid lists, the
 * hidden profile menus, the profile ID check and the error log dialog. WithWindow clears the
 * static state a run may leave behind, creates the form on the single UI thread from Ui,
 * optionally shows it and always closes it and any message windows. Handlers and private fields
 * are reached by name through Ui, and modeless message windows are read and closed by
 * CloseMessages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class StandaloneTests
    {
        /// <summary>Opens the window as Program.Main does: no host, so no API.</summary>
        private static void WithWindow(bool show, Action<global::DVDInfo.DVDInfo> action)
        {
            // The window's work all happens on Ui's STA thread, and its exceptions come back to
            // the test.
            Ui.Run(() =>
            {
                // Statics from an earlier test are cleared so that loading the window finds no
                // host and no shared client.
                global::DVDInfo.DVDInfo.DVDProAPI = null;
                // Loading the window must find that no host is there; one that is not shown
                // stays out of plugin mode.
                global::DVDInfo.DVDInfo.PluginMode = show;
                global::AlreTro.AlreTro.DVDProfilerAPI = null;
                global::AlreTro.AlreTro.clientofShared = false;
                global::AlreTro.DVDProfilerData.ResetData();
                using (global::DVDInfo.DVDInfo form = new global::DVDInfo.DVDInfo())
                {
                    try
                    {
                        if (show)
                        {
                            form.Show();
                            // Pumping lets the shown window handle its queued messages before
                            // action looks at it.
                            Ui.Pump();
                        }
                        action(form);
                    }
                    finally
                    {
                        // Message windows are closed even when an assertion fails, so they do not
                        // appear in the next test's CloseMessages.
                        CloseMessages();
                        form.Close();
                    }
                }
            });
        }

        /// <summary>Closes the modeless message windows that myMSG opened; gives their texts.</summary>
        private static List<string> CloseMessages()
        {
            List<string> texts = new List<string>();
            List<Form> open = new List<Form>();
            // OpenForms is copied first because closing a form while enumerating it would change
            // the collection.
            foreach (Form form in Application.OpenForms)
                open.Add(form);
            foreach (Form form in open)
            {
                if (form is global::AlreTro.TMsg message)
                {
                    // Each text is the window title, ": ", then label1's text, which the warnings
                    // below are matched against.
                    texts.Add(message.Text + ": " + message.label1.Text);
                    message.Close();
                }
            }
            return texts;
        }

        private static IList SortedCopy(IList list)
        {
            // The copy is sorted with the default comparer; if it equals the original, the
            // original was already sorted.
            ArrayList sorted = new ArrayList(list);
            sorted.Sort();
            return sorted;
        }

        [Fact]
        public void WindowOpensOnItsOwnWithSortedAudioAndSubtitleListsAndNoProfileMenus()
        {
            WithWindow(true, form =>
            {
                // PluginMode was set true before loading, so false here shows the window turned it
                // off on finding no host.
                Assert.False(global::DVDInfo.DVDInfo.PluginMode);
                DataGridViewRow audio = Ui.Get<DataGridView>(form, "audio").Rows[0];
                DataGridViewRow subtitles = Ui.Get<DataGridView>(form, "subtitles").Rows[0];
                // Each column's list: one name it must hold, one that belongs to another column.
                object[][] columns =
                {
                    new object[] { audio.Cells[0], "Commentary", "Dolby Digital" },
                    new object[] { audio.Cells[1], "Dolby Digital", "5.1" },
                    new object[] { audio.Cells[2], "5.1", "Dolby Digital" },
                    new object[] { subtitles.Cells[0], "English", "5.1" },
                };
                foreach (object[] column in columns)
                {
                    // Each combo box column's choices are read from its cell's DataSource.
                    IList list = (IList)((DataGridViewComboBoxCell)column[0]).DataSource;
                    Assert.True(list.Contains(column[1]), (string)column[1]);
                    Assert.False(list.Contains(column[2]), (string)column[2]);
                    Assert.Equal(SortedCopy(list), list);
                }
                // Creating, updating and editing a profile need the host.
                Assert.False(Ui.Get<MenuItem>(form, "menuItem3").Visible);
                Assert.False(Ui.Get<MenuItem>(form, "menuItem4").Visible);
                Assert.False(Ui.Get<MenuItem>(form, "menuItem5").Visible);
            });
        }

        /// <summary>
        /// The profile ID check, on leaving the box and on Enter: 12 or 13 digits, "M" and up to
        /// 9 digits, or "I" and 16 hex digits; a refused text warns, an empty one is silent.
        /// </summary>
        [Theory]
        [InlineData("012345678905", true)]
        [InlineData("0123456789012", true)]
        [InlineData("01234567890", false)]
        [InlineData("01234567890123", false)]
        [InlineData("01234567890A", false)]
        [InlineData("M1", true)]
        [InlineData("M123456789", true)]
        [InlineData("M1234567890", false)]
        [InlineData("M", false)]
        [InlineData("m123", false)]
        [InlineData("I0123456789abcDEF", true)]
        [InlineData("I0123456789abcdeg", false)]
        [InlineData("I0123456789abcde", false)]
        [InlineData("I0123456789abcdef0", false)]
        [InlineData(" 012345678905", false)]
        [InlineData("", false)]
        public void ProfileIdIsCheckedOnLeaveAndOnEnter(string text, bool accepted)
        {
            WithWindow(false, form =>
            {
                TextBox upcean = Ui.Get<TextBox>(form, "upcean");
                upcean.Text = text;
                // Only a refused, non-empty text warns; an empty one is refused silently.
                bool warns = !accepted && text != "";

                // validUPC starts opposite the expected result, so the assertion proves the
                // handler wrote it.
                Ui.Set(form, "validUPC", !accepted);
                // OnLeave raises the box's Leave event, running the check as leaving the box
                // would.
                Ui.Call(upcean, "OnLeave", EventArgs.Empty);
                Assert.Equal(accepted, Ui.Get<bool>(form, "validUPC"));
                List<string> shown = CloseMessages();
                Assert.Equal(warns ? 1 : 0, shown.Count);
                if (warns)
                    Assert.StartsWith("Warning: ProfileID must include either:", shown[0]);

                Ui.Set(form, "validUPC", !accepted);
                // The Enter path gives a different, shorter warning than leaving the box does.
                Ui.Call(upcean, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal(accepted, Ui.Get<bool>(form, "validUPC"));
                shown = CloseMessages();
                Assert.Equal(warns ? new[] { "Warning: Input is not a valid UPC/EAN, discID or Manual ID" } : new string[0], shown);
            });
        }

        [Fact]
        public void KeyOtherThanEnterLeavesTheProfileIdUnchecked()
        {
            WithWindow(false, form =>
            {
                TextBox upcean = Ui.Get<TextBox>(form, "upcean");
                upcean.Text = "bad";
                // The flag starts true with bad text; a key other than Enter must leave both the
                // flag and the message windows untouched.
                Ui.Set(form, "validUPC", true);
                Ui.Call(upcean, "OnKeyDown", new KeyEventArgs(Keys.D));
                Assert.True(Ui.Get<bool>(form, "validUPC"));
                Assert.Empty(CloseMessages());
            });
        }

        [Fact]
        public void ErrorLogWindowShowsWhatPutLogWrote()
        {
            WithWindow(true, form =>
            {
                // The log is emptied first so that only the two entries below are shown.
                global::DVDInfo.DVDInfo.logText = "";
                global::DVDInfo.DVDInfo.putLog("Error - Scan: drive not ready");
                global::DVDInfo.DVDInfo.putLog("Error - Play: no interfaces");
                // viewLog_Click opens a modal dialog; Answering closes it with OK and returns its
                // title and text.
                List<string> seen = Ui.Answering(DialogResult.OK, () => Ui.Click(form, "viewLog_Click"));
                Assert.Single(seen);
                Assert.StartsWith("Error Log: ", seen[0]);
                // Each entry is expected after DateTime.Today in its default string form and ": ".
                string today = DateTime.Today.ToString();
                Assert.Contains(today + ": Error - Scan: drive not ready", seen[0]);
                Assert.Contains(today + ": Error - Play: no interfaces", seen[0]);
            });
        }
    }
}
