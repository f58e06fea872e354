// Stand-in for the BDInfo library's BDROM: finds a disc's BDMV folder, reads its playlists, clip
// information and stream files (their sizes, not their streams) and tells which disc features
// are present.
using System;
using System.Collections.Generic;
using System.IO;

namespace BDInfo
{
    // A scan error handler returns true to go on with the next file of that kind, false to leave
    // the remaining ones unread.
    public delegate bool OnStreamClipFileScanError(TSStreamClipFile streamClipFile, Exception ex);
    public delegate bool OnStreamFileScanError(TSStreamFile streamFile, Exception ex);
    public delegate bool OnPlaylistFileScanError(TSPlaylistFile playlistFile, Exception ex);
    // progress: percent of the files read; sender: the file just read.
    public delegate void OnProgressReport(int progress, object sender);

    public class BDROM
    {
        public DirectoryInfo DirectoryRoot;
        public DirectoryInfo DirectoryBDMV;
        public string VolumeLabel;
        // Bytes in all the disc's files.
        public ulong Size;
        public bool Is50Hz;
        public bool Is3D;
        public bool IsBDJava;
        public bool IsBDPlus;
        public bool IsDBOX;
        public bool IsPSP;

        // Keyed by upper-case file name, such as "00001.MPLS", "00001.M2TS", "00001.CLPI".
        public Dictionary<string, TSPlaylistFile> PlaylistFiles = new Dictionary<string, TSPlaylistFile>();
        public Dictionary<string, TSStreamFile> StreamFiles = new Dictionary<string, TSStreamFile>();
        public Dictionary<string, TSStreamClipFile> StreamClipFiles = new Dictionary<string, TSStreamClipFile>();

        public event OnStreamClipFileScanError StreamClipFileScanError;
        public event OnStreamFileScanError StreamFileScanError;
        public event OnPlaylistFileScanError PlaylistFileScanError;
        public event OnProgressReport ProgressReport;

        // path: the BDMV folder, a folder inside it, or the disc root.
        public BDROM(string path)
        {
            // The callers join paths with backslashes.
            this.DirectoryBDMV = FindBDMV(new DirectoryInfo(path.Replace('\\', Path.DirectorySeparatorChar)));
            if (this.DirectoryBDMV == null)
            {
                throw new DirectoryNotFoundException("Unable to locate BDMV directory.");
            }
            this.DirectoryRoot = this.DirectoryBDMV.Parent;
            this.VolumeLabel = GetVolumeLabel(this.DirectoryRoot);
            this.Size = GetDirectorySize(this.DirectoryRoot);

            DirectoryInfo directoryStream = SubDirectory(this.DirectoryBDMV, "STREAM");
            DirectoryInfo directorySSIF = SubDirectory(directoryStream, "SSIF");
            this.Is3D = HasFiles(directorySSIF);
            this.IsBDJava = HasFiles(SubDirectory(this.DirectoryBDMV, "BDJO"));
            this.IsBDPlus = SubDirectory(this.DirectoryRoot, "BDSVM") != null;
            this.IsDBOX = File.Exists(Path.Combine(this.DirectoryRoot.FullName, "FilmIndex.xml"));
            this.IsPSP = HasFiles(SubDirectory(this.DirectoryRoot, "SNP"));

            foreach (FileInfo file in GetFiles(directoryStream, ".M2TS"))
            {
                FileInfo interleaved = null;
                foreach (FileInfo ssif in GetFiles(directorySSIF, ".SSIF"))
                {
                    if (Path.GetFileNameWithoutExtension(ssif.Name).ToUpper() == Path.GetFileNameWithoutExtension(file.Name).ToUpper())
                    {
                        interleaved = ssif;
                    }
                }
                TSStreamFile streamFile = new TSStreamFile(file, interleaved);
                this.StreamFiles[streamFile.Name] = streamFile;
            }
            foreach (FileInfo file in GetFiles(SubDirectory(this.DirectoryBDMV, "CLIPINF"), ".CLPI"))
            {
                TSStreamClipFile streamClipFile = new TSStreamClipFile(file);
                this.StreamClipFiles[streamClipFile.Name] = streamClipFile;
            }
            foreach (FileInfo file in GetFiles(SubDirectory(this.DirectoryBDMV, "PLAYLIST"), ".MPLS"))
            {
                TSPlaylistFile playlistFile = new TSPlaylistFile(file);
                this.PlaylistFiles[playlistFile.Name] = playlistFile;
            }
        }

        // Reads the stream files, then the clip information files, then the playlists, raising
        // ProgressReport after each file and the matching error event for a file that fails.
        // Without a handler the error is thrown.
        public void Scan()
        {
            int total = this.StreamFiles.Count + this.StreamClipFiles.Count + this.PlaylistFiles.Count;
            int done = 0;

            ScanEach(this.StreamFiles.Values, f => f.Scan(),
                this.StreamFileScanError == null ? null : new Func<TSStreamFile, Exception, bool>(this.StreamFileScanError), ref done, total);
            ScanEach(this.StreamClipFiles.Values, f => f.Scan(),
                this.StreamClipFileScanError == null ? null : new Func<TSStreamClipFile, Exception, bool>(this.StreamClipFileScanError), ref done, total);
            ScanEach(this.PlaylistFiles.Values, f => f.Scan(this.StreamFiles, this.StreamClipFiles),
                this.PlaylistFileScanError == null ? null : new Func<TSPlaylistFile, Exception, bool>(this.PlaylistFileScanError), ref done, total);

            // 50 Hz: a 25 or 50 frames per second video stream.
            this.Is50Hz = false;
            foreach (TSPlaylistFile playlistFile in this.PlaylistFiles.Values)
            {
                foreach (TSStream stream in playlistFile.SortedStreams)
                {
                    TSVideoStream videoStream = stream as TSVideoStream;
                    if (videoStream != null && (videoStream.FrameRate == 25 || videoStream.FrameRate == 50))
                    {
                        this.Is50Hz = true;
                    }
                }
            }
        }

        // Scans each file of one kind, reporting progress after each. A file that fails goes to
        // the kind's error handler, whose false leaves the rest of that kind unread.
        private void ScanEach<T>(IEnumerable<T> files, Action<T> scan, Func<T, Exception, bool> onError, ref int done, int total)
        {
            foreach (T file in files)
            {
                try
                {
                    scan(file);
                }
                catch (Exception ex)
                {
                    if (onError == null)
                    {
                        throw;
                    }
                    if (!onError(file, ex))
                    {
                        break;
                    }
                }
                Report(++done, total, file);
            }
        }

        private void Report(int done, int total, object sender)
        {
            if (this.ProgressReport != null)
            {
                this.ProgressReport(done * 100 / total, sender);
            }
        }

        // The folder named BDMV at or above the path, or else below it.
        private static DirectoryInfo FindBDMV(DirectoryInfo directory)
        {
            for (DirectoryInfo d = directory; d != null; d = d.Parent)
            {
                if (d.Name.ToUpper() == "BDMV" && d.Exists)
                {
                    return d;
                }
            }
            return SubDirectory(directory, "BDMV");
        }

        // The drive's label when the root is a drive's root, or else the root folder's name.
        private static string GetVolumeLabel(DirectoryInfo root)
        {
            string rootPath = root.FullName.TrimEnd(Path.DirectorySeparatorChar);
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.RootDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar) == rootPath && drive.IsReady)
                {
                    return drive.VolumeLabel;
                }
            }
            return root.Name;
        }

        // Symbolic links are not followed, so a linked name is not counted twice.
        private static ulong GetDirectorySize(DirectoryInfo directory)
        {
            ulong size = 0;
            foreach (FileInfo file in directory.GetFiles())
            {
                if ((file.Attributes & FileAttributes.ReparsePoint) == 0)
                {
                    size += (ulong)file.Length;
                }
            }
            foreach (DirectoryInfo subDirectory in directory.GetDirectories())
            {
                if ((subDirectory.Attributes & FileAttributes.ReparsePoint) == 0)
                {
                    size += GetDirectorySize(subDirectory);
                }
            }
            return size;
        }

        // Disc folder names are upper case; a folder is looked for by exact name.
        private static DirectoryInfo SubDirectory(DirectoryInfo directory, string name)
        {
            if (directory == null)
            {
                return null;
            }
            DirectoryInfo subDirectory = new DirectoryInfo(Path.Combine(directory.FullName, name));
            return subDirectory.Exists ? subDirectory : null;
        }

        private static bool HasFiles(DirectoryInfo directory)
        {
            return directory != null && directory.GetFiles().Length > 0;
        }

        // The folder's files with the extension in any case, sorted by name.
        private static List<FileInfo> GetFiles(DirectoryInfo directory, string extension)
        {
            List<FileInfo> files = new List<FileInfo>();
            if (directory != null)
            {
                foreach (FileInfo file in directory.GetFiles())
                {
                    if (file.Extension.ToUpper() == extension)
                    {
                        files.Add(file);
                    }
                }
            }
            files.Sort((x, y) => string.CompareOrdinal(x.Name.ToUpper(), y.Name.ToUpper()));
            return files;
        }
    }
}
