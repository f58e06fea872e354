// Stand-in for the media player's type library (WMPLib): media items, playlists, the player's
// controls, its DVD menus and its list of CD-ROM drives. Nothing is played; state is kept.
using System;
using System.Collections.Generic;
using System.IO;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPaused = 2,
        wmppsPlaying = 3
    }

    public interface IWMPMedia
    {
        string name { get; set; }
        string getItemInfo(string bstrItemName);
    }

    public interface IWMPPlaylist
    {
        string name { get; }
        int count { get; }
        int attributeCount { get; }
        IWMPMedia this[int lIndex] { get; }
    }

    public interface IWMPControls
    {
        IWMPMedia currentItem { get; }
        double currentPosition { get; set; }
        void play();
        void pause();
        void stop();
    }

    public interface IWMPDVD
    {
        string domain { get; }
        void topMenu();
        void titleMenu();
    }

    public interface IWMPCdrom
    {
        string driveSpecifier { get; }
        IWMPPlaylist Playlist { get; }
    }

    public interface IWMPCdromCollection
    {
        int count { get; }
        IWMPCdrom Item(int lIndex);
    }

    // A media item: its name starts as the file name without extension, and it carries no
    // other metadata.
    internal class Media : IWMPMedia
    {
        private readonly string sourceURL;

        public Media(string url)
        {
            this.sourceURL = url;
            this.name = Path.GetFileNameWithoutExtension(url.Replace('\\', '/'));
        }

        public string name { get; set; }

        public string getItemInfo(string bstrItemName)
        {
            switch (bstrItemName)
            {
                case "Name":
                case "Title":
                    return this.name;
                case "SourceURL":
                    return this.sourceURL;
                default:
                    return "";
            }
        }
    }

    // A disc's playlist: one item per DVD title ("Title 1" ...), no attributes, as there is no
    // online metadata.
    internal class Playlist : IWMPPlaylist
    {
        private readonly List<IWMPMedia> items = new List<IWMPMedia>();

        public Playlist(DriveInfo drive)
        {
            this.name = drive.VolumeLabel;
            string ifo = Path.Combine(Path.Combine(drive.Name, "VIDEO_TS"), "VIDEO_TS.IFO");
            if (File.Exists(ifo))
            {
                // The title table's sector is at 0xC4; the table starts with the title count.
                byte[] data = File.ReadAllBytes(ifo);
                int table = (data[0xC4] << 24 | data[0xC5] << 16 | data[0xC6] << 8 | data[0xC7]) * 2048;
                int titles = table + 1 < data.Length ? data[table] << 8 | data[table + 1] : 0;
                for (int i = 1; i <= titles; i++)
                {
                    Media media = new Media(ifo);
                    media.name = "Title " + i;
                    this.items.Add(media);
                }
            }
        }

        public string name { get; private set; }

        public int count
        {
            get { return this.items.Count; }
        }

        public int attributeCount
        {
            get { return 0; }
        }

        public IWMPMedia this[int lIndex]
        {
            get { return this.items[lIndex]; }
        }
    }

    // A CD-ROM drive; its specifier is the drive's root without the trailing separator ("D:").
    internal class Cdrom : IWMPCdrom
    {
        private readonly DriveInfo drive;

        public Cdrom(DriveInfo drive)
        {
            this.drive = drive;
        }

        public string driveSpecifier
        {
            get { return this.drive.Name.TrimEnd('\\', '/'); }
        }

        public IWMPPlaylist Playlist
        {
            get { return this.drive.IsReady ? new Playlist(this.drive) : null; }
        }
    }

    // The machine's CD-ROM drives, listed afresh on each call.
    internal class CdromCollection : IWMPCdromCollection
    {
        private static List<DriveInfo> Drives()
        {
            List<DriveInfo> drives = new List<DriveInfo>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.CDRom)
                {
                    drives.Add(drive);
                }
            }
            return drives;
        }

        public int count
        {
            get { return Drives().Count; }
        }

        public IWMPCdrom Item(int lIndex)
        {
            return new Cdrom(Drives()[lIndex]);
        }
    }
}
