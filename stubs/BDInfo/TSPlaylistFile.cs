// Stand-in for the BDInfo library's TSPlaylistFile: reads one BDMV/PLAYLIST/*.mpls file, its play
// items (with their angles) and the streams of their STN tables. All numbers are big-endian.
//
// File: "MPLS" + version; at byte 8 the address of the PlayList: length (4), reserved (2), play
// item count (2), sub-path count (2), then the play items. A play item: length (2), clip name (5),
// codec "M2TS" (4), 2 flag bytes (bit 4 of the second: multi-angle), STC id (1), IN and OUT (4
// each, 45 kHz), UO mask (8), 1 + 1 + 2 bytes; when multi-angle, the angle count (1, the play
// item's own clip included), a flag byte (1) and for each other angle: clip name (5), codec (4),
// STC id (1); then the STN table: length (2), reserved (2), counts of video, audio, PG, IG,
// secondary audio, secondary video and PiP PG streams (1 each), reserved (5), and the streams in
// that order (PiP PG after PG). Each stream is an entry (length byte, type, PID) and its
// attributes (length byte, coding type, ...). A secondary audio stream is followed by one list of
// references (count, reserved, one byte each, padded to even), a secondary video stream by two.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BDInfo
{
    public class TSPlaylistFile
    {
        public FileInfo FileInfo;
        public string Name;
        public bool IsValid;
        public List<TSStreamClip> StreamClips = new List<TSStreamClip>();
        // Video, audio, graphics and text streams in STN order, one per PID; the video streams
        // of other angles follow with their AngleIndex.
        public List<TSStream> SortedStreams = new List<TSStream>();

        public TSPlaylistFile(FileInfo fileInfo)
        {
            this.FileInfo = fileInfo;
            this.Name = fileInfo.Name.ToUpper();
        }

        // In seconds: the main angle's clips.
        public double TotalLength
        {
            get
            {
                double length = 0;
                foreach (TSStreamClip clip in this.StreamClips)
                {
                    if (clip.AngleIndex == 0)
                    {
                        length += clip.Length;
                    }
                }
                return length;
            }
        }

        // The main angle's clip files.
        public ulong FileSize
        {
            get
            {
                ulong size = 0;
                foreach (TSStreamClip clip in this.StreamClips)
                {
                    if (clip.AngleIndex == 0)
                    {
                        size += clip.FileSize;
                    }
                }
                return size;
            }
        }

        public ulong InterleavedFileSize
        {
            get
            {
                ulong size = 0;
                foreach (TSStreamClip clip in this.StreamClips)
                {
                    if (clip.AngleIndex == 0)
                    {
                        size += clip.InterleavedFileSize;
                    }
                }
                return size;
            }
        }

        // Bytes that a stream scan counts in the clips; none is made, so 0.
        public ulong TotalAngleSize
        {
            get
            {
                ulong size = 0;
                foreach (TSStreamClip clip in this.StreamClips)
                {
                    size += clip.PacketSize;
                }
                return size;
            }
        }

        public bool HasHiddenTracks
        {
            get { return this.SortedStreams.Exists(s => s.IsHidden); }
        }

        // Reads the playlist and links its clips to the disc's stream and clip info files.
        // A malformed file throws and leaves the playlist invalid and empty.
        public void Scan(Dictionary<string, TSStreamFile> streamFiles, Dictionary<string, TSStreamClipFile> streamClipFiles)
        {
            this.IsValid = false;
            this.StreamClips.Clear();
            this.SortedStreams.Clear();
            try
            {
                Read(File.ReadAllBytes(this.FileInfo.FullName), streamFiles, streamClipFiles);
            }
            catch
            {
                this.StreamClips.Clear();
                this.SortedStreams.Clear();
                throw;
            }
            this.IsValid = this.StreamClips.Count > 0;
        }

        private void Read(byte[] data, Dictionary<string, TSStreamFile> streamFiles, Dictionary<string, TSStreamClipFile> streamClipFiles)
        {
            string type = Encoding.ASCII.GetString(data, 0, 4);
            if (type != "MPLS")
            {
                throw new Exception(string.Format("Playlist {0} has an unknown file type {1}.", this.Name, type));
            }

            int pos = ReadInt32(data, 8);
            int itemCount = ReadUInt16(data, pos + 6);
            pos += 10;
            for (int i = 0; i < itemCount; i++)
            {
                int itemLength = ReadUInt16(data, pos);
                List<string> clipNames = new List<string>();
                clipNames.Add(ReadString(data, pos + 2, 5));
                bool multiAngle = (data[pos + 12] & 0x10) != 0;
                uint timeIn = ReadUInt32(data, pos + 14);
                uint timeOut = ReadUInt32(data, pos + 18);
                if (timeOut < timeIn)
                {
                    throw new Exception(string.Format("Playlist {0}: play item {1} ends before it starts.", this.Name, i + 1));
                }

                int p = pos + 34;
                if (multiAngle)
                {
                    int angleCount = data[p];
                    p += 2;
                    for (int angle = 1; angle < angleCount; angle++)
                    {
                        clipNames.Add(ReadString(data, p, 5));
                        p += 10;
                    }
                }
                ReadStreams(data, p, clipNames.Count);

                for (int angle = 0; angle < clipNames.Count; angle++)
                {
                    string clipName = clipNames[angle].ToUpper();
                    TSStreamFile streamFile;
                    TSStreamClipFile streamClipFile;
                    streamFiles.TryGetValue(clipName + ".M2TS", out streamFile);
                    streamClipFiles.TryGetValue(clipName + ".CLPI", out streamClipFile);
                    this.StreamClips.Add(new TSStreamClip(clipName, angle, timeIn, timeOut, streamFile, streamClipFile));
                }
                pos += 2 + itemLength;
            }
        }

        // Adds the streams of one STN table that the playlist does not have yet.
        private void ReadStreams(byte[] data, int pos, int angleCount)
        {
            int[] counts = new int[7];
            for (int i = 0; i < 7; i++)
            {
                counts[i] = data[pos + 4 + i];
            }
            pos += 16;

            List<TSStream> streams = new List<TSStream>();
            // video, audio, PG + PiP PG, IG, secondary audio, secondary video
            int[] groups = new int[] { counts[0], counts[1], counts[2] + counts[6], counts[3], counts[4], counts[5] };
            for (int g = 0; g < groups.Length; g++)
            {
                for (int i = 0; i < groups[g]; i++)
                {
                    streams.Add(ReadStream(data, ref pos));
                    if (g == 4)
                    {
                        pos = SkipReferences(data, pos);
                    }
                    else if (g == 5)
                    {
                        pos = SkipReferences(data, SkipReferences(data, pos));
                    }
                }
            }

            foreach (TSStream stream in streams)
            {
                if (!this.SortedStreams.Exists(s => s.PID == stream.PID && s.AngleIndex == 0))
                {
                    this.SortedStreams.Add(stream);
                }
            }
            for (int angle = 1; angle < angleCount; angle++)
            {
                foreach (TSStream stream in streams)
                {
                    if (stream.IsVideoStream && !this.SortedStreams.Exists(s => s.PID == stream.PID && s.AngleIndex == angle))
                    {
                        this.SortedStreams.Add(stream.CloneForAngle(angle));
                    }
                }
            }
        }

        private static TSStream ReadStream(byte[] data, ref int pos)
        {
            // Entry: type 1 a stream of the play item's clip, 2 of a sub-path's clip,
            // 3 and 4 of a sub-path.
            int entryLength = data[pos];
            ushort pid = 0;
            switch (data[pos + 1])
            {
                case 1: pid = ReadUInt16(data, pos + 2); break;
                case 2: pid = ReadUInt16(data, pos + 4); break;
                case 3:
                case 4: pid = ReadUInt16(data, pos + 3); break;
            }
            pos += 1 + entryLength;

            int attributesLength = data[pos];
            int a = pos + 1;
            pos += 1 + attributesLength;

            TSStreamType streamType = TSStream.GetStreamType(data[a]);
            switch (streamType)
            {
                case TSStreamType.MPEG1_VIDEO:
                case TSStreamType.MPEG2_VIDEO:
                case TSStreamType.AVC_VIDEO:
                case TSStreamType.MVC_VIDEO:
                case TSStreamType.VC1_VIDEO:
                    return new TSVideoStream(streamType, pid, data[a + 1] >> 4, data[a + 1] & 0x0F);
                case TSStreamType.PRESENTATION_GRAPHICS:
                case TSStreamType.INTERACTIVE_GRAPHICS:
                    return new TSStream(streamType, pid, ReadString(data, a + 1, 3));
                case TSStreamType.SUBTITLE:
                    return new TSStream(streamType, pid, ReadString(data, a + 2, 3));
                case TSStreamType.UNKNOWN:
                    return new TSStream(streamType, pid, "");
                default:
                    return new TSAudioStream(streamType, pid, data[a + 1] >> 4, data[a + 1] & 0x0F, ReadString(data, a + 2, 3));
            }
        }

        // A list of references: count (1), reserved (1), one byte each, padded to an even count.
        private static int SkipReferences(byte[] data, int pos)
        {
            int count = data[pos];
            return pos + 2 + count + (count % 2);
        }

        private static ushort ReadUInt16(byte[] data, int pos)
        {
            return (ushort)((data[pos] << 8) | data[pos + 1]);
        }

        private static uint ReadUInt32(byte[] data, int pos)
        {
            return ((uint)data[pos] << 24) | ((uint)data[pos + 1] << 16) | ((uint)data[pos + 2] << 8) | data[pos + 3];
        }

        private static int ReadInt32(byte[] data, int pos)
        {
            return (int)ReadUInt32(data, pos);
        }

        private static string ReadString(byte[] data, int pos, int length)
        {
            return Encoding.ASCII.GetString(data, pos, length);
        }
    }
}
