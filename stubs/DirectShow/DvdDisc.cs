// Stand-in for the DVD navigator's disc reading: the fields of VIDEO_TS.IFO and VTS_nn_0.IFO that
// the navigator reports (volumes, regions, titles and their chapters, video, audio and subpicture
// attributes) and the disc ID.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace DirectShowLib.Dvd
{
    internal class DvdDisc
    {
        private const int SectorSize = 2048;

        // One entry of the title search pointer table (TT_SRPT).
        internal class TitleEntry
        {
            public int Angles;
            public int Chapters;
            public int TitleSet;
            public int TitleInSet;
        }

        // The title attributes of one VTS_nn_0.IFO.
        internal class TitleSet
        {
            public DvdVideoAttributes Video;
            public DvdAudioAttributes[] Audio;
            public DvdSubpictureAttributes[] Subpictures;
        }

        private readonly Dictionary<int, TitleSet> titleSets = new Dictionary<int, TitleSet>();

        public string Folder;
        public int Volumes;
        public int VolumeNumber;
        public DvdDiscSide Side;
        public bool[] RegionMask = new bool[8];
        public TitleEntry[] Titles;

        // The folder that holds VIDEO_TS.IFO for a VIDEO_TS folder or a file in it; null when
        // there is none. Backslashes are taken as separators, as the program writes them.
        public static string FindFolder(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            if (Path.DirectorySeparatorChar != '\\')
            {
                path = path.Replace('\\', Path.DirectorySeparatorChar);
            }
            string folder = Directory.Exists(path) ? path : (File.Exists(path) ? Path.GetDirectoryName(path) : null);
            if (folder == null || FindFile(folder, "VIDEO_TS.IFO") == null)
            {
                return null;
            }
            return Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
        }

        // A file of the folder by name, in any letter case; null when absent.
        public static string FindFile(string folder, string name)
        {
            string exact = Path.Combine(folder, name);
            if (File.Exists(exact))
            {
                return exact;
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                if (string.Equals(Path.GetFileName(file), name, StringComparison.OrdinalIgnoreCase))
                {
                    return file;
                }
            }
            return null;
        }

        // Reads VIDEO_TS.IFO of a folder found by FindFolder.
        public static DvdDisc Open(string folder)
        {
            byte[] vmg = File.ReadAllBytes(FindFile(folder, "VIDEO_TS.IFO"));
            DvdDisc disc = new DvdDisc();
            disc.Folder = folder;
            disc.Volumes = BigEndian16(vmg, 0x26);
            disc.VolumeNumber = BigEndian16(vmg, 0x28);
            disc.Side = vmg[0x2A] == 1 ? DvdDiscSide.SideB : DvdDiscSide.SideA;
            for (int i = 0; i < 8; i++)
            {
                disc.RegionMask[i] = (vmg[0x23] & (1 << i)) != 0;
            }

            int srpt = BigEndian32(vmg, 0xC4) * SectorSize;
            int count = BigEndian16(vmg, srpt);
            disc.Titles = new TitleEntry[count];
            for (int i = 0; i < count; i++)
            {
                int entry = srpt + 8 + 12 * i;
                disc.Titles[i] = new TitleEntry
                {
                    Angles = vmg[entry + 1],
                    Chapters = BigEndian16(vmg, entry + 2),
                    TitleSet = vmg[entry + 6],
                    TitleInSet = vmg[entry + 7]
                };
            }
            return disc;
        }

        // The attributes of title set n (VTS_nn_0.IFO), read once.
        public TitleSet GetTitleSet(int number)
        {
            TitleSet set;
            if (this.titleSets.TryGetValue(number, out set))
            {
                return set;
            }
            byte[] vts = File.ReadAllBytes(FindFile(this.Folder, string.Format("VTS_{0:00}_0.IFO", number)));
            set = new TitleSet();
            set.Video = ReadVideo(vts, 0x200);

            set.Audio = new DvdAudioAttributes[Math.Min(BigEndian16(vts, 0x202), 8)];
            for (int i = 0; i < set.Audio.Length; i++)
            {
                int at = 0x204 + 8 * i;
                DvdAudioAttributes audio = new DvdAudioAttributes();
                switch (vts[at] >> 5)
                {
                    case 0: audio.AudioFormat = DvdAudioFormat.AC3; break;
                    case 2: audio.AudioFormat = DvdAudioFormat.MPEG1; break;
                    case 3: audio.AudioFormat = DvdAudioFormat.MPEG2; break;
                    case 4: audio.AudioFormat = DvdAudioFormat.LPCM; break;
                    case 6: audio.AudioFormat = DvdAudioFormat.DTS; break;
                    default: audio.AudioFormat = DvdAudioFormat.Other; break;
                }
                // Quantization: 16, 20 or 24 bits; the fourth code (dynamic range control) has none.
                int quantization = vts[at + 1] >> 6;
                audio.bQuantization = (byte)(quantization == 3 ? 0 : 16 + 4 * quantization);
                audio.dwFrequency = ((vts[at + 1] >> 4) & 3) == 1 ? 96000 : 48000;
                audio.bNumberOfChannels = (byte)((vts[at + 1] & 7) + 1);
                audio.Language = LanguageId(vts, at + 2);
                int extension = vts[at + 5];
                audio.LanguageExtension = Enum.IsDefined(typeof(DvdAudioLangExt), extension) ? (DvdAudioLangExt)extension : DvdAudioLangExt.NotSpecified;
                set.Audio[i] = audio;
            }

            set.Subpictures = new DvdSubpictureAttributes[Math.Min(BigEndian16(vts, 0x254), 32)];
            for (int i = 0; i < set.Subpictures.Length; i++)
            {
                int at = 0x256 + 6 * i;
                DvdSubpictureAttributes subpicture = new DvdSubpictureAttributes();
                subpicture.Language = LanguageId(vts, at + 2);
                int extension = vts[at + 5];
                subpicture.LanguageExtension = Enum.IsDefined(typeof(DvdSubPictureLangExt), extension) ? (DvdSubPictureLangExt)extension : DvdSubPictureLangExt.NotSpecified;
                set.Subpictures[i] = subpicture;
            }
            this.titleSets[number] = set;
            return set;
        }

        // Video attributes: byte 0 coding (bits 7-6), standard (5-4), aspect (3-2), no pan-scan
        // (bit 1), no letterbox (bit 0); byte 1 picture size (bits 3-2), letterboxed (bit 1),
        // film (bit 0).
        private static DvdVideoAttributes ReadVideo(byte[] data, int at)
        {
            int b0 = data[at];
            int b1 = data[at + 1];
            bool pal = ((b0 >> 4) & 3) == 1;
            bool wide = ((b0 >> 2) & 3) == 3;
            int size = (b1 >> 2) & 3;
            DvdVideoAttributes video = new DvdVideoAttributes();
            video.compression = ((b0 >> 6) & 3) == 1 ? DvdVideoCompression.Mpeg2 : (((b0 >> 6) & 3) == 0 ? DvdVideoCompression.Mpeg1 : DvdVideoCompression.Other);
            video.frameRate = pal ? 50 : 60;
            video.frameHeight = pal ? 576 : 480;
            video.aspectX = wide ? 16 : 4;
            video.aspectY = wide ? 9 : 3;
            video.panscanPermitted = (b0 & 2) == 0;
            video.letterboxPermitted = (b0 & 1) == 0;
            video.sourceResolutionX = size == 0 ? 720 : (size == 1 ? 704 : 352);
            video.sourceResolutionY = size == 3 ? video.frameHeight / 2 : video.frameHeight;
            video.isSourceLetterboxed = (b1 & 2) != 0;
            video.isFilmMode = (b1 & 1) != 0;
            return video;
        }

        // A two-letter language code as an LCID; 0 where there is none or it is unknown.
        private static int LanguageId(byte[] data, int at)
        {
            if (data[at] == 0 || data[at + 1] == 0)
            {
                return 0;
            }
            try
            {
                return new CultureInfo(Encoding.ASCII.GetString(data, at, 2).ToLowerInvariant()).LCID;
            }
            catch (ArgumentException)
            {
                return 0;
            }
        }

        // A 64-bit FNV-1a hash of the folder's file names and sizes and its IFO contents. Names are
        // taken in upper case and once each, so lower-case aliases of the names do not count.
        public static long ComputeId(string folder)
        {
            SortedDictionary<string, string> files = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (string file in Directory.GetFiles(folder))
            {
                string name = Path.GetFileName(file).ToUpperInvariant();
                if (!files.ContainsKey(name))
                {
                    files[name] = file;
                }
            }
            ulong hash = 14695981039346656037UL;
            foreach (KeyValuePair<string, string> file in files)
            {
                hash = Fnv(hash, Encoding.UTF8.GetBytes(file.Key));
                // The size is taken from the opened file, so that a symbolic link gives its target's.
                using (FileStream stream = File.OpenRead(file.Value))
                {
                    hash = Fnv(hash, BitConverter.GetBytes(stream.Length));
                }
                if (file.Key.EndsWith(".IFO", StringComparison.Ordinal))
                {
                    hash = Fnv(hash, File.ReadAllBytes(file.Value));
                }
            }
            return unchecked((long)hash);
        }

        private static ulong Fnv(ulong hash, byte[] data)
        {
            foreach (byte b in data)
            {
                hash = unchecked((hash ^ b) * 1099511628211UL);
            }
            return hash;
        }

        private static int BigEndian16(byte[] data, int at)
        {
            return (data[at] << 8) | data[at + 1];
        }

        private static int BigEndian32(byte[] data, int at)
        {
            return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
        }
    }
}
