/*
 * Builds IFO images byte by byte in a temporary folder of its own for each test and checks what
 * ParseIFO and DvdTitleSet read from them. Ifo lays out the header, the pointer to the chain table
 * and the table itself, and Chain supplies each five-byte chain body. Write stores an image and
 * returns its path, which is handed to the parse routines. Time formats a parsed time with the
 * parser's own string routine, so the expected strings follow its format. The last test reads
 * static results (mIFO_VTS_Array, Allchains), which a second scan must replace.
 */
using System;
using System.IO;
using System.Text;
using DVDInfo;
using DvdNavigatorCrm;
using Xunit;

namespace Tests
{
    public class IfoTests : IDisposable
    {
        /// <summary>
        /// Sector size in bytes. The table pointer at 0xCC counts in these units, so pointer 1 puts
        /// the chain table at byte 2048.
        /// </summary>
        private const int Sector = 2048;
        /// <summary>
        /// A new folder for each test instance. It ends in a separator, so a file name can be
        /// appended straight on.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ifotests-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public IfoTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // Recursive, because each test leaves its IFO files inside the folder.
            Directory.Delete(this.folder, true);
        }

        /// <summary>
        /// Copies the bytes in at a byte offset. Bytes that would run past the array's end make
        /// Array.Copy throw rather than being cut off.
        /// </summary>
        private static void Put(byte[] ifo, int at, params byte[] bytes)
        {
            Array.Copy(bytes, 0, ifo, at, bytes.Length);
        }

        /// <summary>
        /// An IFO of three sectors with the program chain table at sector 1: its count, then for
        /// chain n the offset of its body from the table start; a body is programs, cells and
        /// the BCD hours, minutes and seconds.
        /// </summary>
        private static byte[] Ifo(string header, params (int offset, byte[] body)[] chains)
        {
            // The image has three sectors: the header, the chain table at sector 1, and room for
            // chain bodies at offsets up to 4089.
            byte[] ifo = new byte[3 * Sector];
            Put(ifo, 0, Encoding.ASCII.GetBytes(header));
            // A big-endian pointer of 1, which SectorPointer_VTS_PGCI reads back.
            Put(ifo, 0xCC, 0, 0, 0, 1);
            // A two-byte count. Only the low byte is written and the high byte stays zero.
            Put(ifo, Sector, 0, (byte)chains.Length);
            for (int n = 0; n < chains.Length; n++)
            {
                int offset = chains[n].offset;
                // Table entries are eight bytes each, starting at byte 8 of the table, and the
                // offset fills the last four bytes big-endian. For n = 1 and offset 0x200, the
                // bytes 00 00 02 00 go to 2048 + 20.
                Put(ifo, Sector + 12 + 8 * n, (byte)(offset >> 24), (byte)(offset >> 16), (byte)(offset >> 8), (byte)offset);
                // A body starts two bytes into its chain, so its last byte lies at table + offset
                // + 6. The body is written only if that byte is inside the file. Offset 0x2000
                // fails the test (10246 is past 6143), so that chain stays zeros. Offset 4089 ends
                // exactly at 6143, the file's last byte.
                if (Sector + chains[n].offset + 6 < ifo.Length)
                    Put(ifo, Sector + chains[n].offset + 2, chains[n].body);
            }
            return ifo;
        }

        private static byte[] Chain(byte programs, byte cells, byte hours, byte minutes, byte seconds)
        {
            return new byte[] { programs, cells, hours, minutes, seconds };
        }

        private string Write(string name, byte[] ifo)
        {
            File.WriteAllBytes(this.folder + name, ifo);
            return this.folder + name;
        }

        /// <summary>
        /// The string routine takes the time by ref, so the parameter serves as the variable it
        /// needs.
        /// </summary>
        private static string Time(ParseIFO.DVD_Time_Type time)
        {
            return new ParseIFO().PlayBackTimeToString(ref time);
        }

        [Fact]
        public void TitleSetIfoGivesItsHeaderAndEachChainsCountsAndBcdTime()
        {
            byte[] ifo = Ifo("DVDVIDEO-VTS",
                (0x100, Chain(5, 6, 0x01, 0x59, 0x39)),
                // Minutes 0x3A are no BCD: the byte's own value, 58, is taken.
                (0x200, Chain(1, 1, 0x00, 0x3A, 0x09)),
                // Past the file's end: a chain with no counts and no time.
                (0x2000, Chain(9, 9, 0x01, 0x01, 0x01)),
                // The last seven bytes of the file: the time's last byte is the file's last.
                (2 * Sector - 7, Chain(2, 3, 0x02, 0x00, 0x10)));
            // The header fields are read back big-endian. The four bytes at 0x0C give 0x12345, the
            // four at 0x1C give 2, the two at 0x20 give 0x11, the four after them give 0x34E53,
            // and the four at 0x80 give 0x17FF.
            Put(ifo, 0x0C, 0x00, 0x01, 0x23, 0x45);
            Put(ifo, 0x1C, 0, 0, 0, 2);
            Put(ifo, 0x20, 0x00, 0x11, 0x00, 0x03, 0x4E, 0x53);
            Put(ifo, 0x80, 0, 0, 0x17, 0xFF);
            string path = Write("VTS_01_0.IFO", ifo);

            ParseIFO.IFO_VST_Parse set = (ParseIFO.IFO_VST_Parse)Ui.Call(new ParseIFO(), "priv_ParseIFO_VST", path);

            Assert.Equal(path, set.IFO_FileName);
            Assert.Equal("DVDVIDEO-VTS", set.FileType_Header);
            Assert.Equal(0x12345, set.LastSectorOfTitle);
            Assert.Equal(2, set.LastSectorOfIFO);
            Assert.Equal(0x11, set.VersionNumber);
            Assert.Equal(0x34E53, set.VSTCategory);
            Assert.Equal(0x17FF, set.EndByteAddress_VTS_MAT);
            Assert.Equal(1, set.SectorPointer_VTS_PGCI);
            // All four table entries give a chain, even the one that points past the file.
            Assert.Equal(4, set.NumberOfProgramChains);
            Assert.Equal(4, set.ProgramChainInformation.Length);
            string[] seen = Array.ConvertAll(set.ProgramChainInformation,
                c => c.NumberOfPrograms + "/" + c.NumberOfCells + " " + Time(c.PlayBackTime));
            // The chain past the end reads as zeros. The last chain, which ends on the file's
            // final byte, is read in full.
            Assert.Equal(new[] { "5/6 01:59:39", "1/1 00:58:09", "0/0 00:00:00", "2/3 02:00:10" }, seen);
        }

        // A cell's time bytes are BCD: each digit pair up to 59 gives its decimal value.
        [Fact]
        public void BcdTimeByteGivesItsDecimalValue()
        {
            byte[] bcd = { 0x09, 0x10, 0x19, 0x29, 0x45, 0x59 };
            Assert.Equal(new byte[] { 9, 10, 19, 29, 45, 59 }, Array.ConvertAll(bcd, b => (byte)Ui.Call(new ParseIFO(), "priv_HexTimeToDecTime", b)));
        }

        [Fact]
        public void MenuIfoAndMissingFileGiveNoChains()
        {
            string menu = Write("VIDEO_TS.IFO", Ifo("DVDVIDEO-VMG", (0x100, Chain(1, 1, 0x01, 0x00, 0x00))));
            ParseIFO.IFO_VST_Parse set = (ParseIFO.IFO_VST_Parse)Ui.Call(new ParseIFO(), "priv_ParseIFO_VST", menu);
            Assert.Equal(1, set.NumberOfProgramChains);
            // A VMG header still takes its count from the table, but none of its chains is filled
            // in.
            Assert.Null(set.ProgramChainInformation[0]);

            // No file with this name is written to the folder.
            set = (ParseIFO.IFO_VST_Parse)Ui.Call(new ParseIFO(), "priv_ParseIFO_VST", this.folder + "VTS_09_0.IFO");
            Assert.Equal("", set.IFO_FileName);
            Assert.Equal(0, set.NumberOfProgramChains);
        }

        [Fact]
        public void TitleSetChainsComeFromEveryTitleSetInFileOrder()
        {
            Write("VTS_02_0.IFO", Ifo("DVDVIDEO-VTS", (0x100, Chain(1, 1, 0x00, 0x05, 0x30))));
            Write("VIDEO_TS.IFO", Ifo("DVDVIDEO-VMG", (0x100, Chain(1, 1, 0x03, 0x00, 0x00))));
            Write("VTS_01_0.IFO", Ifo("DVDVIDEO-VTS",
                (0x100, Chain(4, 4, 0x01, 0x59, 0x39)),
                (0x200, Chain(1, 1, 0x00, 0x00, 0x45))));

            // The VIDEO_TS.IFO chain is left out. Only the two title sets are read, in file-name
            // order rather than in the order they were written.
            DvdTitleSet.GetProgramChainsFromIFOs(this.folder);

            // mIFO_VTS_Array and Allchains are static, which is why the second scan below has to
            // replace them.
            Assert.Equal(2, ParseIFO.mIFO_VTS_Array.Length);
            string[] seen = Array.ConvertAll(DvdTitleSet.Allchains, c =>
            {
                ParseIFO.DVD_Time_Type time = c.PlayBackTime;
                return Path.GetFileName(c.IFO_FileName) + " " + c.PlayBackTimeToString(ref time);
            });
            Assert.Equal(new[] { "VTS_01_0.IFO 01:59:39", "VTS_01_0.IFO 00:00:45", "VTS_02_0.IFO 00:05:30" }, seen);

            // A folder without VIDEO_TS.IFO leaves no chains of the disc read before.
            File.Delete(this.folder + "VIDEO_TS.IFO");
            DvdTitleSet.GetProgramChainsFromIFOs(this.folder);
            Assert.Empty(DvdTitleSet.Allchains);
        }
    }
}
