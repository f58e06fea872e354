// Stand-in for the host's API: an in-memory collection with the host's lists and dialogs.
using System;
using System.Collections.Generic;
using System.IO;

namespace Invelos.DVDProfilerPlugin
{
    /// <summary>
    /// A menu entry a plug-in registered.
    /// </summary>
    public class HostMenuItem
    {
        public int ID;
        public string Text;
        public IDVDProfilerPlugin Plugin;
    }

    public class HostAPI : IDVDProfilerAPI
    {
        /// <summary>
        /// The collection's profiles, in the order they were stored.
        /// </summary>
        public readonly List<IDVDInfo> Collection = new List<IDVDInfo>();
        public readonly List<HostMenuItem> MenuItems = new List<HostMenuItem>();
        /// <summary>
        /// True when the database is a shared remote one.
        /// </summary>
        public bool Shared;
        /// <summary>
        /// When set, DisplayDVDEdit gives this answer without showing its dialog.
        /// </summary>
        public bool? EditAnswer;

        private IDVDInfo displayed;
        private readonly Dictionary<int, object[]> categories = new Dictionary<int, object[]>();

        /// <summary>
        /// args: "--shared", and profile IDs to create; "parent:child1,child2" makes a box set.
        /// The first profile is the displayed one; with none, a blank profile with an empty ID.
        /// </summary>
        public HostAPI(params string[] args)
        {
            foreach (string arg in args)
            {
                if (arg == "--shared")
                {
                    this.Shared = true;
                    continue;
                }
                string[] parts = arg.Split(new char[] { ':' }, 2);
                IDVDInfo parent = this.AddProfile(parts[0]);
                if (parts.Length > 1)
                {
                    foreach (string child in parts[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        parent.AddBoxSetContent(child);
                        this.AddProfile(child);
                    }
                }
                if (this.displayed == null)
                    this.displayed = parent;
            }
            if (this.displayed == null)
            {
                this.displayed = new HostDVDInfo();
                this.displayed.SetProfileID("");
            }
        }

        private IDVDInfo AddProfile(string profileID)
        {
            IDVDInfo dvd = new HostDVDInfo();
            dvd.SetProfileID(profileID);
            this.SaveDVDToCollection(dvd);
            return dvd;
        }

        private IDVDInfo Find(string profileID)
        {
            return this.Collection.Find(d => d.GetProfileID() == profileID);
        }

        /// <summary>
        /// Makes custom collection category slot index (4 to 13) a used one.
        /// </summary>
        public void SetCustomCollectionCategory(int index, string name, bool includeInOwned, bool trackCollectionNumbers, bool trackPurchaseInfo)
        {
            this.categories[index] = new object[] { name, includeInOwned, trackCollectionNumbers, trackPurchaseInfo };
        }

        // Plug-in registration

        public int RegisterMenuItem(string menuText, IDVDProfilerPlugin plugin)
        {
            HostMenuItem item = new HostMenuItem();
            item.ID = this.MenuItems.Count + 1;
            item.Text = menuText;
            item.Plugin = plugin;
            this.MenuItems.Add(item);
            return item.ID;
        }

        public bool IsSharedRemoteDatabase()
        {
            return this.Shared;
        }

        // Collection

        public void DVDByProfileID(out IDVDInfo dvd, string profileID, int a, int b)
        {
            dvd = this.Find(profileID) ?? new HostDVDInfo();
        }

        public IDVDInfo CreateDVD()
        {
            return new HostDVDInfo();
        }

        public IDVDInfo GetDisplayedDVD()
        {
            return this.displayed;
        }

        /// <summary>
        /// Stores the profile under its ID, in place of any profile with that ID.
        /// </summary>
        public void SaveDVDToCollection(IDVDInfo dvd)
        {
            string profileID = dvd.GetProfileID();
            if (String.IsNullOrEmpty(profileID))
                return;
            int at = this.Collection.FindIndex(d => d.GetProfileID() == profileID);
            if (at >= 0)
                this.Collection[at] = dvd;
            else if (!this.Collection.Contains(dvd))
                this.Collection.Add(dvd);
        }

        public void RemoveDVDFromCollection(string profileID, bool confirm)
        {
            IDVDInfo dvd = this.Find(profileID);
            if (dvd == null)
                return;
            this.Collection.Remove(dvd);
            if (dvd == this.displayed)
            {
                this.displayed = new HostDVDInfo();
                this.displayed.SetProfileID("");
            }
        }

        public void SelectDVDByProfileID(string profileID)
        {
            IDVDInfo dvd = this.Find(profileID);
            if (dvd != null)
                this.displayed = dvd;
        }

        public void RequeryDatabase()
        {
            // The collection lives in memory: there is nothing to read again.
        }

        public void UpdateProfileInListDisplay(string profileID)
        {
            // No list is shown.
        }

        /// <summary>
        /// The displayed profile becomes the one stored under its ID.
        /// </summary>
        public void ReloadCurrentDVD()
        {
            IDVDInfo dvd = this.Find(this.displayed.GetProfileID());
            if (dvd != null)
                this.displayed = dvd;
        }

        // Dialogs and notices

        public bool DisplayDVDEdit(IDVDInfo dvd, bool temporary, bool focus)
        {
            if (this.EditAnswer.HasValue)
                return this.EditAnswer.Value;
            HostDVDInfo info = dvd as HostDVDInfo;
            using (EditDialog dialog = new EditDialog(dvd.GetProfileID(), info == null ? "" : info.GetValue("Title") as string))
            {
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            }
        }

        public void ShowNotification(string message, string caption)
        {
            Console.WriteLine("Notification: " + caption + ": " + message);
        }

        // Lists

        public void GetCustomCollectionCategoryInfo(int index, out string name, out bool includeInOwned, out bool trackCollectionNumbers, out bool trackPurchaseInfo)
        {
            object[] category;
            if (!this.categories.TryGetValue(index, out category))
                category = new object[] { null, false, false, false };
            name = (string)category[0];
            includeInOwned = (bool)category[1];
            trackCollectionNumbers = (bool)category[2];
            trackPurchaseInfo = (bool)category[3];
        }

        public string GetDescriptionByConstant(int group, int id, int language)
        {
            return HostConstants.GetDescription(group, id);
        }

        public int GetConstantByDescription(int group, string description)
        {
            return HostConstants.GetConstant(group, description);
        }

        // Disc

        /// <summary>
        /// 16 hex digits: a 64-bit FNV-1a hash of the paths (below BDMV) and sizes of the disc's
        /// BDMV files. Without BDMV files both flags are false and the ID is empty.
        /// </summary>
        public string GetDiscIDFromDrive(string drive, out bool success, out bool isBluRay)
        {
            string bdmv = Path.Combine(drive.Replace('\\', Path.DirectorySeparatorChar), "BDMV");
            string[] files = Directory.Exists(bdmv) ? Directory.GetFiles(bdmv, "*", SearchOption.AllDirectories) : new string[0];
            success = isBluRay = files.Length > 0;
            if (!success)
                return "";
            Array.Sort(files, StringComparer.Ordinal);
            ulong hash = 14695981039346656037UL;
            foreach (string file in files)
            {
                string text = file.Substring(bdmv.Length).Replace('\\', '/') + "|" + new FileInfo(file).Length + "|";
                foreach (char c in text)
                {
                    hash = (hash ^ c) * 1099511628211UL;
                }
            }
            return hash.ToString("X16");
        }
    }
}
