/*
 * Drives the window's Profile menu jobs against a host object by calling their handlers by name on
 * a filled form: Create, Update, Edit, the box set submenu and the XML export. The stored profiles
 * are then read back as the host's XML to check what was written. Host resets every static that
 * the window and the plug-in share, so each test starts from its own host and an empty DVD. The
 * later tests call the static helpers CreateNewProfile, ProfileCopy, ProfileUpdate, CopyImage and
 * StrToInt directly. They pin the rules behind the jobs: locality suffixes, rating lookup, divider
 * entries, cleanup after a failure and image names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Invelos.DVDProfilerPlugin;
using Xunit;
using Window = global::DVDInfo.DVDInfo;

namespace Tests
{
    /// <summary>
    /// The profile jobs of the Profile menu and the XML export, run from their handlers on a
    /// filled form, and the rules they rest on.
    /// </summary>
    public class ProfileTests
    {
        /// <summary>
        /// Profile IDs are this UPC plus an optional locality suffix, e.g. Upc + ".2" for
        /// Australia.
        /// </summary>
        private const string Upc = "012345678905";

        // A host stand-in holding the given profiles, with the window's statics set to it.
        private static HostAPI Host(params string[] args)
        {
            // Localities and data are set up before the statics point at the new host, and newDVD
            // is replaced so no values from an earlier form remain.
            HostAPI api = new HostAPI(args);
            HostProgram.InstallLocalities(AppDomain.CurrentDomain.BaseDirectory);
            AlreTro.DVDProfilerData.ResetData();
            AlreTro.AlreTro.DVDProfilerAPI = api;
            AlreTro.AlreTro.clientofShared = false;
            Window.DVDProAPI = api;
            Window.newdvdid = null;
            Window.newDVD = new AlreTro.DVD();
            return api;
        }

        /// <summary>
        /// Each test opens its own form and disposes it through its using block.
        /// </summary>
        private static Window Open()
        {
            Window form = new Window();
            form.Show();
            Ui.Pump();
            return form;
        }

        /// <summary>
        /// Text is set through the base Control, so text boxes and combo boxes are filled the same
        /// way.
        /// </summary>
        private static void Set(Window form, string control, string text)
        {
            Ui.Get<Control>(form, control).Text = text;
        }

        // The form as a scan fills it; the UPC last, as typed after the scan.
        private static void Fill(Window form, string locality, string actors = "Ann Lee;Bob Ray", string director = "John Smith")
        {
            Set(form, "maintitle", "The Long Night");
            Set(form, "runningtime", "01:45:20");
            Set(form, "mpaarating", "M");
            Set(form, "releasedate", "2012-05-01");
            Set(form, "genre", "Action;Drama");
            Set(form, "director", director);
            Set(form, "author", actors);
            Set(form, "mediaCo", "North Films;South Video");
            Set(form, "disclabel", "LONG_NIGHT");
            Set(form, "DVDPdiscID", "1234ABCD");
            // These boxes become regions 2 and 5, Blu-ray region B, features 1 and 2 and video
            // standard 1 in AssertFormValues.
            foreach (string box in new[] { "ft_trailers", "ft_commentary", "cb_regions_2", "cb_regions_5", "cb_region_B", "cb_16x9", "cb_pal", "cb_color" })
                Ui.Get<CheckBox>(form, box).Checked = true;
            Ui.Get<ComboBox>(form, "combo_layers").SelectedItem = "DL";
            Ui.Get<ComboBox>(form, "combo_collectionType").SelectedItem = "Ordered";
            Ui.Get<ComboBox>(form, "combolocality").SelectedItem = locality;
            // Rows with the scan's values. Not cloned from row 0 as the scan does: Mono's cell
            // indexer inserts instead of replacing, so in plugin mode row 0 holds six cells.
            DataGridView audio = Ui.Get<DataGridView>(form, "audio");
            audio.Rows.Add("English", "Dolby Digital", "5.1");
            audio.Rows.Add("French", "DTS", "2-Channel Stereo");
            Ui.Get<DataGridView>(form, "subtitles").Rows.Add("Spanish");
            Set(form, "upcean", Upc);
        }

        private static XElement Profile(HostAPI api, string id)
        {
            // Find gives null when no profile has the ID, so the assert names the missing ID
            // instead of failing later on a null reference.
            IDVDInfo dvd = api.Collection.Find(d => d.GetProfileID() == id);
            Assert.True(dvd != null, "no profile " + id);
            return XElement.Parse(dvd.GetXML(true));
        }

        private static string[] Attrs(XElement dvd, string list, string attribute)
        {
            // Reads one attribute from each child of the list in document order; a child without
            // the attribute yields null through the string cast.
            return dvd.Element(list).Elements().Select(e => (string)e.Attribute(attribute)).ToArray();
        }

        private static string[] TrueSlots(XElement dvd, string list)
        {
            // Gives the Index of each child whose Value is "true", e.g. regions 2 and 5 checked
            // gives {"2", "5"}.
            return dvd.Element(list).Elements().Where(e => (string)e.Attribute("Value") == "true").Select(e => (string)e.Attribute("Index")).ToArray();
        }

        // The texts of the window's modeless messages, which are then closed.
        private static List<string> Messages()
        {
            List<string> texts = new List<string>();
            // Copied with ToList first, because closing a form removes it from OpenForms while the
            // loop would still be walking it.
            foreach (AlreTro.TMsg msg in Application.OpenForms.OfType<AlreTro.TMsg>().ToList())
            {
                texts.Add(msg.label1.Text);
                msg.Close();
            }
            return texts;
        }

        // Runs the export; its file dialog is answered as a user would: the path typed as the file
        // name, then Save.
        private static void ExportTo(Window form, string path)
        {
            SaveFileDialog dialog = Ui.Get<SaveFileDialog>(form, "saveFileDialog1");
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += (s, e) =>
                {
                    // Waits until a modal form (the save dialog) is open; before that the tick
                    // just returns.
                    if (!Application.OpenForms.Cast<Form>().Any(f => f.Modal))
                        return;
                    timer.Stop();
                    // Reads FileDialog's private fileNameComboBox and openSaveButton fields by
                    // reflection, so this answer works only where FileDialog has those fields.
                    Func<string, object> part = name => typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                    ((ComboBox)part("fileNameComboBox")).Text = path;
                    ((Button)part("openSaveButton")).PerformClick();
                };
                timer.Start();
                // The export handler opens the dialog, and the timer's Tick fires while the dialog
                // is showing.
                Ui.Click(form, "menuItem11_Click");
            }
        }

        // The values of Fill as the host holds them (Australia: rating M is age 15).
        private static void AssertFormValues(XElement dvd)
        {
            // 01:45:20 is stored as 105, and the Edit test turns 01:20:40 into 81, so seconds are
            // rounded to the nearest minute.
            Assert.Equal("105", (string)dvd.Element("RunningTime"));
            Assert.Equal(new[] { "15", "0" }, new[] { (string)dvd.Element("Rating").Attribute("Age"), (string)dvd.Element("Rating").Attribute("Variant") });
            // Genres, audio values and the collection type are stored as the host's numbers, not
            // their names; e.g. "Ordered" becomes collection type 2.
            Assert.Equal(new[] { "1", "8" }, Attrs(dvd, "Genres", "Value"));
            Assert.Equal(new[] { "2", "5" }, TrueSlots(dvd, "Regions"));
            Assert.Equal("true", (string)dvd.Element("BDRegions").Attribute("B"));
            Assert.Equal(new[] { "1", "2" }, TrueSlots(dvd, "Features"));
            Assert.Equal("1", (string)dvd.Element("FormatVideoStandard"));
            Assert.Equal(new[] { "1", "2" }, Attrs(dvd, "Audio", "Content"));
            Assert.Equal(new[] { "1", "5" }, Attrs(dvd, "Audio", "Format"));
            Assert.Equal(new[] { "11", "2" }, Attrs(dvd, "Audio", "Channels"));
            Assert.Equal(new[] { "Spanish" }, Attrs(dvd, "Subtitles", "Name"));
            Assert.Equal(new[] { "North Films", "South Video" }, Attrs(dvd, "MediaCompanies", "Name"));
            Assert.Equal("2", (string)dvd.Element("CollectionType"));
        }

        // Create, then Update on the same form: the host holds each subtitle and the tag once.
        [Fact]
        public void CreateStoresTheFormUnderUpcAndLocalityWithTheTagAndUpdateRepeatsNone()
        {
            Ui.Run(() =>
            {
                HostAPI api = Host();
                api.EditAnswer = true;
                using (Window form = Open())
                {
                    // "Cher" becomes a first name with an empty last name, and the space after the
                    // semicolon in "Madonna; John Smith" is trimmed before splitting.
                    Fill(form, "Australia", "Ann Lee;Cher", "Madonna; John Smith");
                    Set(form, "optionalTag", "Shelf 3");
                    Ui.Click(form, "menuItem3_Click");
                    Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "menuItem4_Click"));
                    form.Close();
                }
                XElement dvd = Profile(api, Upc + ".2");
                Assert.Equal("The Long Night", (string)dvd.Element("Title"));
                AssertFormValues(dvd);
                Assert.Equal(new[] { "Ann", "Cher" }, Attrs(dvd, "Actors", "FirstName"));
                Assert.Equal(new[] { "Lee", "" }, Attrs(dvd, "Actors", "LastName"));
                Assert.Equal(new[] { "Madonna/", "John/Smith" }, dvd.Element("Credits").Elements().Select(e => e.Attribute("FirstName").Value + "/" + e.Attribute("LastName").Value));
                Assert.Equal(new[] { "Shelf 3" }, Attrs(dvd, "Tags", "Name"));
                Assert.Equal("LONG_NIGHT", (string)dvd.Element("Discs").Element("Disc").Attribute("LabelSideA"));
            });
        }

        [Fact]
        public void CreateIsRefusedWhenTheProfileExists()
        {
            Ui.Run(() =>
            {
                // The host starts with this ID, so Create finds it and refuses. The same object
                // stays the only profile and keeps its title.
                HostAPI api = Host(Upc + ".2");
                IDVDInfo existing = api.Collection[0];
                existing.SetTitle("Kept");
                using (Window form = Open())
                {
                    Fill(form, "Australia");
                    Ui.Answering(DialogResult.OK, () => Ui.Click(form, "menuItem3_Click"));
                    Assert.Contains("Profile already exists!", Messages());
                    form.Close();
                }
                Assert.Same(existing, Assert.Single(api.Collection));
                Assert.Equal("Kept", ((HostDVDInfo)existing).GetValue("Title"));
            });
        }

        [Fact]
        public void UpdateReplacesValuesAndCastButKeepsCrewWhenTheFormHasNone()
        {
            Ui.Run(() =>
            {
                HostAPI api = Host(Upc + ".2");
                IDVDInfo existing = api.Collection[0];
                existing.SetRuntime(90);
                existing.AddCast("Old", "", "Actor", 0, "", "", false, false, false);
                existing.AddCrew("Old", "", "Director", 0, 0, 0, "");
                api.EditAnswer = false;
                using (Window form = Open())
                {
                    // The director field is left empty, so Update keeps the old crew, while "New
                    // Star" replaces the old cast with first name "New".
                    Fill(form, "Australia", "New Star", "");
                    List<string> asked = Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "menuItem4_Click"));
                    // Update asks for confirmation first, and leaves no modeless message when it
                    // succeeds.
                    Assert.Contains(asked, a => a.StartsWith("Please confirm."));
                    Assert.Empty(Messages());
                    form.Close();
                }
                XElement dvd = Profile(api, Upc + ".2");
                AssertFormValues(dvd);
                Assert.Equal(new[] { "New" }, Attrs(dvd, "Actors", "FirstName"));
                Assert.Equal(new[] { "Old" }, Attrs(dvd, "Credits", "FirstName"));
            });
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void EditPutsMinutesOnTheClipboardAndSavesOnlyWhenTheDialogSaysOK(bool ok)
        {
            Ui.Run(() =>
            {
                HostAPI api = Host("111111111111", "222222222222");
                api.EditAnswer = ok;
                using (Window form = Open())
                {
                    // Edit works on the profile typed in upcean, not on the one the host displays.
                    Set(form, "upcean", "222222222222");
                    Set(form, "runningtime", "01:20:40");
                    Ui.Click(form, "menuItem5_Click");
                    // 01:20:40 is 80 minutes and 40 seconds, copied to the clipboard as 81.
                    Assert.Equal("81", Clipboard.GetText());
                    form.Close();
                }
                // Only an OK from the host's edit dialog leaves the edited profile displayed.
                Assert.Equal(ok ? "222222222222" : "111111111111", api.GetDisplayedDVD().GetProfileID());
            });
        }

        [Fact]
        public void BoxSetMenuListsParentAndChildrenAndEditsTheChosenOne()
        {
            Ui.Run(() =>
            {
                // An ID followed by a colon and comma-separated IDs gives a box set parent with
                // two children.
                HostAPI api = Host("100000000001:100000000002,100000000003");
                using (Window form = Open())
                {
                    MenuItem edit = Ui.Get<MenuItem>(form, "menuItem5");
                    // Select is raised twice, and the submenu must still list each profile once,
                    // so a second opening rebuilds the list rather than appending to it.
                    Ui.Call(form, "menuItem2_Select", form, EventArgs.Empty);
                    Ui.Call(form, "menuItem2_Select", form, EventArgs.Empty);
                    Assert.Equal(new[] { "Parent: 100000000001", " Child: 100000000002", " Child: 100000000003" }, edit.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                    // The third entry is the second child. Editing it leaves the child displayed,
                    // while newdvdid still holds the parent.
                    List<string> dialogs = Ui.Answering(DialogResult.OK, () => Ui.Call(form, "newitem_Click", edit.MenuItems[2], EventArgs.Empty));
                    Assert.Contains("Profile ID: 100000000003", Assert.Single(dialogs));
                    Assert.Equal("100000000003", api.GetDisplayedDVD().GetProfileID());
                    Assert.Equal("100000000001", Window.newdvdid.GetProfileID());
                    form.Close();
                }
            });
        }

        [Fact]
        public void ExportInPluginModeWritesTheHostsXmlOfTheCurrentProfile()
        {
            Ui.Run(() =>
            {
                HostAPI api = Host(Upc);
                api.Collection[0].SetTitle("Stored Title");
                string path = Path.Combine(Path.GetTempPath(), "profile-export-plugin.xml");
                // Deleted first so the assertion reads only this run's file.
                File.Delete(path);
                using (Window form = Open())
                {
                    ExportTo(form, path);
                    form.Close();
                }
                // In plugin mode the file is the host's XML text unchanged, including a title that
                // never appeared on the form.
                Assert.Equal(api.Collection[0].GetXML(true), File.ReadAllText(path));
            });
        }

        [Fact]
        public void ExportOnItsOwnWritesTheFormsElements()
        {
            Ui.Run(() =>
            {
                // With no host set, the export builds its XML from the form's controls.
                Window.DVDProAPI = null;
                AlreTro.AlreTro.DVDProfilerAPI = null;
                string path = Path.Combine(Path.GetTempPath(), "profile-export-own.xml");
                File.Delete(path);
                using (Window form = Open())
                {
                    Fill(form, "Australia");
                    // The ampersand and accented letter must come back as the same text after the
                    // file is written and parsed.
                    Set(form, "maintitle", "Tom & Jerry: Café");
                    Ui.Get<ComboBox>(form, "combolocality").SelectedItem = "Canada";
                    ExportTo(form, path);
                    // A second export shows the form as it is now, with no company of the first.
                    Set(form, "mediaCo", "East Media");
                    // Deleted between exports so the file read below comes from the second export
                    // alone.
                    File.Delete(path);
                    ExportTo(form, path);
                    form.Close();
                }
                XElement dvd = XDocument.Load(path).Root.Element("DVD");
                Func<string, string> v = name => (string)dvd.Descendants(name).First();
                // Canada is locality 3, so the ID gets ".3". Collection type, rating, genres and
                // audio are written by name, unlike the host's numbers.
                Assert.Equal(Upc + ".3", v("ID"));
                Assert.Equal("Ordered", v("CollectionType"));
                Assert.Equal("Tom & Jerry: Café", v("Title"));
                Assert.Equal("105", v("RunningTime"));
                Assert.Equal("M", v("Rating"));
                Assert.Equal(new[] { "Action", "Drama" }, dvd.Descendants("Genre").Select(e => e.Value));
                // DVD regions 2 and 5 and Blu-ray region B are all written as Region elements in
                // that order.
                Assert.Equal(new[] { "2", "5", "B" }, dvd.Descendants("Region").Select(e => e.Value));
                Assert.Equal(new[] { "True", "True" }, new[] { v("FeatureTrailer"), v("FeatureCommentary") });
                Assert.Equal("PAL", v("FormatVideoStandard"));
                Assert.Equal(new[] { "East Media" }, dvd.Descendants("MediaCompany").Select(e => e.Value));
                Assert.Equal(new[] { "English|Dolby Digital|5.1", "French|DTS|2-Channel Stereo" },
                    dvd.Descendants("AudioTrack").Select(t => string.Join("|", t.Elements().Select(e => e.Value))));
                Assert.Equal(new[] { "Spanish" }, dvd.Descendants("Subtitle").Select(e => e.Value));
                Assert.Equal(new[] { "Ann Lee", "Bob Ray" }, dvd.Descendants("Actor").Select(e => e.Attribute("FirstName").Value + " " + e.Attribute("LastName").Value));
                // "John Smith" from the director field gives a single credit.
                Assert.Equal("Smith", (string)dvd.Descendants("Credit").Single().Attribute("LastName"));
                Assert.Equal("LONG_NIGHT", v("LabelSideA"));
            });
        }

        [Theory]
        [InlineData(DialogResult.OK, "true")]
        [InlineData(DialogResult.Cancel, null)]
        public void EditProfileIDEditsAndSavesTheGivenProfileOnlyWhenTheDialogSaysOK(DialogResult answer, string changesMade)
        {
            Ui.Run(() =>
            {
                HostAPI api = Host("111111111111", "222222222222");
                // EditProfileID is static, so it runs with no form open and shows one dialog for
                // the given ID.
                List<string> dialogs = Ui.Answering(answer, () => Window.EditProfileID("222222222222"));
                Assert.Contains("Profile ID: 222222222222", Assert.Single(dialogs));
                // OK leaves ChangesMade "true" on that profile; after Cancel the element is absent
                // and the cast gives null. Either way the displayed profile stays the first one.
                Assert.Equal(changesMade, (string)Profile(api, "222222222222").Element("ChangesMade"));
                Assert.Equal("111111111111", api.GetDisplayedDVD().GetProfileID());
            });
        }

        // The rules the jobs rest on.

        [Theory]
        [InlineData(0, Upc)]
        [InlineData(2, Upc + ".2")]
        public void CreateNewProfileAppendsTheLocalityOnlyWhenNotZero(int locality, string id)
        {
            HostAPI api = Host();
            // Locality 0 stores the bare UPC and 2 appends ".2"; collection type 3 is stored as
            // given, with CountAs 1.
            Assert.True(Window.CreateNewProfile(out IDVDInfo dvd, Upc, "Title", locality, 3));
            XElement stored = Profile(api, id);
            Assert.Equal(new[] { "Title", "3", "1" }, new[] { "Title", "CollectionType", "CountAs" }.Select(n => (string)stored.Element(n)));
        }

        // A source whose locality is no number fails at the rating lookup; the error is logged.
        [Fact]
        public void ProfileCopyRemovesTheProfileWhenTheCopyFails()
        {
            Ui.Run(() =>
            {
                HostAPI api = Host();
                // ReadData loads the host's lists, which the rating lookup in ProfileCopy uses.
                AlreTro.DVDProfilerData.ReadData(api);
                Window.CreateNewProfile(out IDVDInfo dvd, Upc, "Title", 0, 1);
                long count = 0;
                Window.logText = "";
                // The copy fails on locality "x". Afterwards the collection is empty, count is 1
                // and the error text has been logged.
                Window.ProfileCopy(ref dvd, new AlreTro.DVD { Locality = "x", Title = "Copied" }, true, false, ref count);
                Assert.Empty(api.Collection);
                Assert.Equal(1, count);
                Assert.Contains("Error - Profile copy: ", Window.logText);
            });
        }

        /// <summary>
        /// M is age 15 in locality 2 but age 0 with variant 4 in locality 1. A rating not found in
        /// the locality, such as PG13 in locality 2, gives age and variant 0.
        /// </summary>
        [Theory]
        [InlineData("0", "PG13", 13, 0)]
        [InlineData("0", "R", 17, 0)]
        [InlineData("1", "M", 0, 4)]
        [InlineData("2", "M", 15, 0)]
        [InlineData("2", "PG13", 0, 0)]
        [InlineData("0", "TV14", 14, 0, 1)]
        public void RatingIsLookedUpInTheLocalityWithCompactNamesHyphenated(string locality, string rating, int age, int variant, int ratingSystem = 0)
        {
            Ui.Run(() =>
            {
                HostAPI api = Host();
                AlreTro.DVDProfilerData.ReadData(api);
                Window.CreateNewProfile(out IDVDInfo dvd, Upc, "Title", 0, 1);
                long count = 0;
                Window.ProfileCopy(ref dvd, new AlreTro.DVD { Locality = locality, Rating = rating, RatingSystem = ratingSystem }, true, false, ref count);
                dvd.GetRating(out int system, out int gotAge, out int gotVariant);
                Assert.Equal(new[] { ratingSystem, age, variant }, new[] { system, gotAge, gotVariant });
            });
        }

        // Update stores the rating in the source's system; when it fails, it logs the error and the
        // caller keeps its profile.
        [Fact]
        public void UpdateStoresTheRatingSystemAndKeepsTheProfileWhenItFails()
        {
            Ui.Run(() =>
            {
                HostAPI api = Host(Upc);
                AlreTro.DVDProfilerData.ReadData(api);
                IDVDInfo dvd = api.Collection[0];
                long count = 0;
                // The first update stores TV14 in rating system 1 as age 14. The second fails on
                // locality "x" and leaves the caller's dvd pointing at the same profile.
                Window.ProfileUpdate(ref dvd, new AlreTro.DVD { Locality = "0", Rating = "TV14", RatingSystem = 1 }, true, false, ref count);
                dvd.GetRating(out int system, out int age, out int variant);
                Assert.Equal(new[] { 1, 14, 0 }, new[] { system, age, variant });
                Window.logText = "";
                Window.ProfileUpdate(ref dvd, new AlreTro.DVD { Locality = "x" }, true, false, ref count);
                Assert.Equal(Upc, dvd.GetProfileID());
                Assert.Contains("Error - Profile update: ", Window.logText);
            });
        }

        // An entry with no names is a divider; the form's dividers carry no type and are left out.
        [Theory]
        [InlineData("ProfileCopy")]
        [InlineData("ProfileUpdate")]
        public void EntriesWithoutNamesAreNotAddedAsCastOrCrew(string copy)
        {
            Ui.Run(() =>
            {
                HostAPI api = Host(Upc);
                AlreTro.DVDProfilerData.ReadData(api);
                AlreTro.DVD source = new AlreTro.DVD { Locality = "0", ID = Upc };
                // The empty actor and crew entries in the middle are the dividers, with no names
                // and no type.
                source.actors = new[] { new AlreTro.DVD.Actor { FirstName = "Ann", LastName = "Lee" }, new AlreTro.DVD.Actor(), new AlreTro.DVD.Actor { FirstName = "Bob", LastName = "Ray" } };
                source.crew = new[] { new AlreTro.DVD.Crew(), new AlreTro.DVD.Crew { FirstName = "John", LastName = "Smith", CreditType = "Direction", CreditSubtype = "Director" } };
                // The values sit in an array so the ref arguments can be passed by reflection to
                // whichever method the case names.
                object[] args = { api.Collection[0], source, true, false, 0L };
                Ui.Call(typeof(Window), copy, args);
                XElement dvd = Profile(api, Upc);
                Assert.Equal(new[] { "Actor", "Actor" }, dvd.Element("Actors").Elements().Select(e => e.Name.LocalName));
                Assert.Equal(new[] { "Ann", "Bob" }, Attrs(dvd, "Actors", "FirstName"));
                Assert.Equal(new[] { "Smith" }, Attrs(dvd, "Credits", "LastName"));
            });
        }

        [Theory]
        [InlineData("\\coverF.jpg", "P1f.jpg")]
        [InlineData("\\back.b.png", "P1b.jpg")]
        [InlineData("/coverF.jpg", null)]
        public void CopyImageNamesTheCopyAfterTheProfileAndTheLetterBeforeTheExtension(string name, string copy)
        {
            // A fresh folder per case, so files from another case are never counted.
            string dir = Path.Combine(Path.GetTempPath(), "profile-images-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, name.TrimStart('\\', '/')), "image");
            IDVDInfo dvd = new HostDVDInfo();
            dvd.SetProfileID("P1");
            // coverF.jpg gives P1f.jpg: the profile ID, then the character before the extension in
            // lower case, then ".jpg"; back.b.png gives P1b.jpg. The slash case produces no copy.
            Ui.Call(typeof(Window), "CopyImage", (name[0] == '\\' ? dir.Replace('/', '\\') : dir) + name, dvd);
            string[] files = Directory.GetFiles(dir).Select(Path.GetFileName).Where(f => f.StartsWith("P1")).ToArray();
            Assert.Equal(copy == null ? new string[0] : new[] { copy }, files);
            Directory.Delete(dir, true);
        }

        [Theory]
        [InlineData("b", true, 1)]
        [InlineData("a", true, 0)]
        [InlineData("z", false, 2)]
        [InlineData("", false, -1)]
        public void StrToIntGivesThePlaceOfTheFirstMatch(string value, bool found, int place)
        {
            // The duplicated "a" gives the first place, 0. A miss returns false, with output 2 for
            // "z" and still -1 for an empty value.
            int output = -1;
            Assert.Equal(found, Window.StrToInt(new[] { "a", "b", "a" }, value, ref output));
            Assert.Equal(place, output);
        }
    }
}
