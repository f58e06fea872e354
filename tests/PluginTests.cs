/*
 * Loads the plug-in into a host, fires the host's custom-menu event for its single menu entry, and
 * checks the window that opens. The checks must run before HandleEvent returns, because looked is
 * asserted right after it. So a Windows Forms timer finds the visible window from inside the
 * message loop, runs the checks and closes the window. Any exception is carried back out and
 * rethrown on the test's side. Console output is captured during the event so notifications can be
 * checked, and Dispose clears the static host references that all tests share.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Invelos.DVDProfilerPlugin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The plug-in start: the host loads AlreTro.AlreTro, chooses its menu entry and the window
    /// opens in plugin mode with the host's lists.
    /// </summary>
    public class PluginTests : IDisposable
    {
        /// <summary>
        /// Leaves no host behind: a window opened later on its own would otherwise take the
        /// database for a shared one.
        /// </summary>
        public void Dispose()
        {
            // xUnit calls Dispose after every test, so these process-wide statics are reset
            // whether the test passed or failed.
            AlreTro.AlreTro.clientofShared = false;
            AlreTro.AlreTro.DVDProfilerAPI = null;
            global::DVDInfo.DVDInfo.DVDProAPI = null;
        }

        /// <summary>
        /// Localities are installed and every static of the window and the data is cleared before
        /// the host is built, so nothing from an earlier test can be seen. The arguments go
        /// straight to the HostAPI constructor: "--shared" makes the plug-in treat the database as
        /// shared, and a profile ID becomes the displayed profile.
        /// </summary>
        private static HostAPI NewHost(params string[] args)
        {
            HostProgram.InstallLocalities(AppDomain.CurrentDomain.BaseDirectory);
            AlreTro.DVDProfilerData.ResetData();
            global::DVDInfo.DVDInfo.DVDProAPI = null;
            global::DVDInfo.DVDInfo.newdvdid = null;
            AlreTro.AlreTro.DVDProfilerAPI = null;
            return new HostAPI(args);
        }

        /// <summary>
        /// Chooses the plug-in's menu entry as the host does; once the window has loaded, a UI timer
        /// runs look on it and closes it. Gives what the window wrote to standard output.
        /// </summary>
        private static string ChooseMenuEntry(HostAPI api, AlreTro.AlreTro plugin, Action<global::DVDInfo.DVDInfo> look)
        {
            // Both are written by the Tick handler and read after HandleEvent returns. A Forms
            // timer ticks on the UI thread, so no locking is needed.
            Exception error = null;
            bool looked = false;
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                // Every 100 ms the handler looks for a visible DVDInfo form; until one is shown it
                // returns and the timer keeps ticking.
                timer.Interval = 100;
                timer.Tick += (s, e) =>
                {
                    global::DVDInfo.DVDInfo window = Application.OpenForms.OfType<global::DVDInfo.DVDInfo>().FirstOrDefault(f => f.Visible);
                    if (window == null)
                        return;
                    // Stopped before the checks run, so a slow or failing check is never entered a
                    // second time by a later tick.
                    timer.Stop();
                    try
                    {
                        look(window);
                        looked = true;
                    }
                    catch (Exception x)
                    {
                        // Kept rather than let escape, since a throw inside Tick would surface in
                        // the host's message loop instead of the test. The window is closed either
                        // way so HandleEvent can return.
                        error = x;
                    }
                    window.Close();
                };
                timer.Start();
                // Redirected only around the event, and restored in finally even when the event
                // throws, so later tests write to the real console.
                Console.SetOut(output);
                try
                {
                    // Passes the ID of the single entry that Load registered as the event's
                    // argument.
                    plugin.HandleEvent(PluginConstants.EVENTTYPE_CustomMenuClick, api.MenuItems[0].ID);
                }
                finally
                {
                    Console.SetOut(console);
                }
            }
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            Assert.True(looked, "The window did not open.");
            return output.ToString();
        }

        // Started with no profile, the Profile menu opens before any UPC is typed, its box set
        // submenu empty.
        [Fact]
        public void ProfileMenuOpensWithAnEmptySubmenuBeforeAnyProfileIsKnown()
        {
            Ui.Run(() =>
            {
                HostAPI api = NewHost();
                AlreTro.AlreTro plugin = new AlreTro.AlreTro();
                plugin.Load(api);
                ChooseMenuEntry(api, plugin, window =>
                {
                    // Raises the Profile menu's Select handler as opening the menu would; with no
                    // profile known, menuItem5 must end up with no submenu entries.
                    Ui.Call(window, "menuItem2_Select", window, EventArgs.Empty);
                    Assert.Empty(Ui.Get<MenuItem>(window, "menuItem5").MenuItems);
                });
                plugin.Unload();
            });
        }

        /// <summary>
        /// Runs once with a private database and once with "--shared", with the same profile
        /// displayed both times.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PluginStartOpensWindowInPluginModeWithHostListsAndDisplayedProfile(bool shared)
        {
            Ui.Run(() =>
            {
                HostAPI api = shared ? NewHost("--shared", "012345678905.2") : NewHost("012345678905.2");
                api.SetCustomCollectionCategory(6, "Loaned", false, false, false);
                AlreTro.AlreTro plugin = new AlreTro.AlreTro();
                plugin.Load(api);
                // Load stores the host in the static, reads the shared flag and registers exactly
                // one menu entry.
                Assert.Same(api, AlreTro.AlreTro.DVDProfilerAPI);
                Assert.Equal(shared, AlreTro.AlreTro.clientofShared);
                Assert.Equal("AlreTro", Assert.Single(api.MenuItems).Text);

                string output = ChooseMenuEntry(api, plugin, window =>
                {
                    Assert.True(global::DVDInfo.DVDInfo.PluginMode);
                    Assert.Equal("AlreTro 1.00 © 2012 - 2018 telbetec Software", window.Text);
                    // menuItem3, 4 and 5 are the Create, Update and Edit entries whose click
                    // handlers the profile tests call; they are hidden when the database is
                    // shared.
                    foreach (string menu in new[] { "menuItem3", "menuItem4", "menuItem5" })
                        Assert.Equal(!shared, Ui.Get<MenuItem>(window, menu).Visible);

                    // The audio grid's lists come from the host's groups 1 to 3.
                    DataGridView audio = Ui.Get<DataGridView>(window, "audio");
                    ArrayList content = Ui.Get<ArrayList>(window, "contlist");
                    ArrayList formats = Ui.Get<ArrayList>(window, "formatlist");
                    ArrayList channels = Ui.Get<ArrayList>(window, "channellist");
                    Assert.Same(content, ((DataGridViewComboBoxCell)audio.Rows[0].Cells["country"]).DataSource);
                    Assert.Same(formats, ((DataGridViewComboBoxCell)audio.Rows[0].Cells["format"]).DataSource);
                    Assert.Same(channels, ((DataGridViewComboBoxCell)audio.Rows[0].Cells["channels"]).DataSource);
                    // Empty host names are dropped from all three lists; content is sorted in the
                    // current culture, while formats and channels keep the host's order.
                    Assert.Equal(HostConstants.AudioContent.Where(n => n != "").OrderBy(n => n, StringComparer.CurrentCulture), content.Cast<string>());
                    Assert.Equal(HostConstants.AudioFormats.Where(n => n != ""), formats.Cast<string>());
                    Assert.Equal(HostConstants.AudioChannels.Where(n => n != ""), channels.Cast<string>());
                    ArrayList subtitles = Ui.Get<ArrayList>(window, "subtitlelist");
                    Assert.Same(subtitles, ((DataGridViewComboBoxCell)Ui.Get<DataGridView>(window, "subtitles").Rows[0].Cells[0]).DataSource);
                    Assert.Contains("English", subtitles.Cast<string>());

                    // Localities and collections from the host; the displayed profile's ID split.
                    ComboBox locality = Ui.Get<ComboBox>(window, "combolocality");
                    Assert.Equal(HostConstants.Localities.OrderBy(n => n, StringComparer.CurrentCulture), locality.Items.Cast<string>());
                    Assert.Equal(new[] { "Owned", "Ordered", "Wish List", "Loaned" }, Ui.Get<ComboBox>(window, "combo_collectionType").Items.Cast<string>());
                    // The displayed ID 012345678905.2 is split: the UPC goes to the text box and
                    // locality 2 selects Australia, while newdvdid keeps the whole ID.
                    Assert.Equal("012345678905", Ui.Get<TextBox>(window, "upcean").Text);
                    Assert.Equal("Australia", locality.SelectedItem);
                    Assert.Equal("012345678905.2", global::DVDInfo.DVDInfo.newdvdid.GetProfileID());
                });

                // DiscoverValues reads the host's data only where the database is not shared, and
                // leaves no temporary profile in the collection.
                Assert.Equal(shared, output.Contains("Notification: Alert: AlreTro Features adjusted due to Remote Database."));
                // In private mode GenreData holds one entry fewer than the first genre list plus
                // all of the second; in shared mode nothing is read, so a null list counts as 0.
                Assert.Equal(shared ? 0 : HostConstants.Genres.Length - 1 + HostConstants.MoreGenres.Length, AlreTro.DVDProfilerData.GenreData?.Count ?? 0);
                if (!shared)
                    Assert.Equal(new object[] { "", "Action", "Adult" }, global::DVDInfo.DVDInfo.GenreDataSource.Cast<object>().Take(3));
                // The collection still holds only the displayed profile, so no temporary profile
                // is left behind.
                Assert.Equal(new[] { "012345678905.2" }, api.Collection.Select(d => d.GetProfileID()));
                plugin.Unload();
                // Unload clears the window's static host reference too.
                Assert.Null(global::DVDInfo.DVDInfo.DVDProAPI);
            });
        }
    }
}
