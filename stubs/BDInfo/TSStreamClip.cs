// Stand-in for the BDInfo library's TSStreamClip: one clip of a playlist (a play item, or one
// of its other angles), with its length from the play item's IN and OUT times.
namespace BDInfo
{
    public class TSStreamClip
    {
        // The clip's name as "00001.M2TS"; DisplayName is the stream file's own name.
        public string Name;
        public string DisplayName;
        public int AngleIndex;
        // In seconds.
        public double TimeIn;
        public double TimeOut;
        public double Length;
        public ulong FileSize;
        public ulong InterleavedFileSize;
        // Bytes counted by a stream scan; none is made, so 0.
        public ulong PacketSize;
        public TSStreamFile StreamFile;
        public TSStreamClipFile StreamClipFile;

        public TSStreamClip(string clipName, int angleIndex, uint timeIn, uint timeOut,
            TSStreamFile streamFile, TSStreamClipFile streamClipFile)
        {
            this.Name = clipName.ToUpper() + ".M2TS";
            this.AngleIndex = angleIndex;
            // Play item times count a 45 kHz clock.
            this.TimeIn = timeIn / 45000.0;
            this.TimeOut = timeOut / 45000.0;
            this.Length = this.TimeOut - this.TimeIn;
            this.StreamFile = streamFile;
            this.StreamClipFile = streamClipFile;
            this.DisplayName = this.Name;
            if (streamFile != null)
            {
                this.DisplayName = streamFile.FileInfo.Name;
                this.FileSize = streamFile.Size;
                this.InterleavedFileSize = streamFile.InterleavedSize;
            }
        }
    }
}
