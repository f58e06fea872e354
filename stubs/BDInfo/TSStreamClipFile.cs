// Stand-in for the BDInfo library's TSStreamClipFile: one BDMV/CLIPINF/*.clpi file, of which
// only the header is checked.
using System;
using System.IO;
using System.Text;

namespace BDInfo
{
    public class TSStreamClipFile
    {
        public FileInfo FileInfo;
        public string Name;

        public TSStreamClipFile(FileInfo fileInfo)
        {
            this.FileInfo = fileInfo;
            this.Name = fileInfo.Name.ToUpper();
        }

        // A clip information file starts with "HDMV" and a 4-digit version.
        public void Scan()
        {
            byte[] head = new byte[8];
            using (FileStream stream = this.FileInfo.OpenRead())
            {
                stream.Read(head, 0, 8);
            }
            string type = Encoding.ASCII.GetString(head, 0, 4);
            if (type != "HDMV")
            {
                throw new Exception(string.Format("Clip info file {0} has an unknown file type {1}.", this.Name, type));
            }
        }
    }
}
