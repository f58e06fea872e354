// Stand-in for the BDInfo library's TSStreamFile: one BDMV/STREAM/*.m2ts file and, for 3D,
// its STREAM/SSIF/*.ssif twin. Only the sizes are read, not the streams.
using System;
using System.IO;

namespace BDInfo
{
    public class TSStreamFile
    {
        public FileInfo FileInfo;
        public FileInfo InterleavedFile;
        public string Name;
        public ulong Size;
        public ulong InterleavedSize;

        public TSStreamFile(FileInfo fileInfo, FileInfo interleavedFile)
        {
            this.FileInfo = fileInfo;
            this.InterleavedFile = interleavedFile;
            this.Name = fileInfo.Name.ToUpper();
        }

        // Reads the sizes and checks that the file starts with a transport packet
        // (4-byte time code, then the 0x47 sync byte).
        public void Scan()
        {
            this.FileInfo.Refresh();
            this.Size = (ulong)this.FileInfo.Length;
            if (this.InterleavedFile != null)
            {
                this.InterleavedFile.Refresh();
                this.InterleavedSize = (ulong)this.InterleavedFile.Length;
            }

            using (FileStream stream = this.FileInfo.OpenRead())
            {
                byte[] head = new byte[5];
                if (stream.Read(head, 0, 5) == 5 && head[4] != 0x47)
                {
                    throw new Exception(string.Format("Stream file {0} does not start with a transport packet.", this.Name));
                }
            }
        }
    }
}
