using System;
using System.IO;
using System.Globalization;

namespace DVDInfo
{
    // functionality:
    //    parses IFO file data and fills out structures

    public class ParseIFO
    {
        /// <summary>
        /// The readers below fill hours, minutes and seconds after BCD decoding; frame is not
        /// filled here.
        /// </summary>
        public class DVD_Time_Type
        {
            public byte hours = 0;//..: 1-byte (BCD encoded)
            public byte minutes = 0;//: 1-byte (BCD encoded)
            public byte seconds = 0;//: 1-byte (BCD encoded)
            public byte frame = 0;//...: 1-byte (upper 2 bits are FPS code, lower 6 bits are BCD encoded)
        }
        public class PGC_Cell_Info_Type
        {
            public bool Interleaved = false;
            public DVD_Time_Type CellPlayBackTime = new DVD_Time_Type();
        }
        public class VideoAtt_VTS_VOBS_Type
        {
            public bool No_Auto_Letterbox = false;
            public bool No_Auto_pan_scan = false;
            public byte Aspect_Ratio = 0;//: 2-bit wide ( aspect code) 
            //00b: 4:3 
            //11b: 16:9
            //01b, 10b: resereved
            public byte Video_Standard = 0;//..: 2-bit wide
            //00b: NTSC
            //01b: PAL
            //10b: resereved
            //11b: resereved
            public byte Coding_Mode = 0;//....: 2-bit wide  00b: MPEG-1
            //01b: MPEG-2
            //10b: resereved
            //11b: resereved
            public bool Film = false; // 1-bit wide.  0b: Film 1b: Camera
            public bool LetterBoxed = false;// ( Permitted/Display Mode)
            public byte Resolution = 0;// 3-bit wide
            //000b: 720 x 480
            //001b: 704 x 480
            //010b: Reserved
            //011b: 352 x 480
            //100b: 352 x 240
            //101b: Reserved.. etc
            public bool bitrate = false;
            public byte foo = 0;
        }

        public class AudioAtt_VTSM_VTS_Type     // audio attributes
        {
            public byte Application_Mode = 0;//: 1-byte (applicable for VTSM and VTS)
            //00b: unspecified
            //01b: Karaoke
            //10b: Surround
            //11b: resereved
            public byte LanguageType = 0;//.....: 1-byte
            //#00: not spec
            //#01: spec
            //#10: ---------
            //#11: ---------
            public byte MultiChannelExtension = 0;//: 1-bit wide
            //0b: no
            //1b: yes (Karaoke only)
            public byte CodingMode = 0;//........: 3-bit wide
            //000b: AC3
            //001b: reserved
            //010b: MPEG
            //011b: LPCM
            //100b: DTS
            //101b: SDDS
            //110b: MPEG-2 AAC
            //111b: reserved
            public byte NumberOfChannels = 0;//..: 3-bit wide
            //LPCM: channel assignmnets
            //000b: Stereo 
            //011b: 4.1 Surround
            //111b: 8 channels
            public byte SampleRate = 0;//........: 2-bit wide
            //00b: 48 kHz
            //01b: 96kHz
            public byte Quantization = 0;//......: 2-bit wide
            //LPCM
            //00b: 16-bit
            //01b: 20-bit
            //10b: 24-bit

            public byte Caption = 0;//...........: 1-byte
            //00b: not specified
            //01b: normal caption
            //02b: visually impared
            //03b: director comments 1
            //04b: director comments 2

            public String LanguageCode = "";//...: 2-byte eg MLB ="en"
        }

        public class SubPictureAtt_VTSM_VTS_Type
        {
            public byte CodingMode = 0;
            //: 3-bit wide
            //000b: Run-Length Encoding
            public String LanguageCode = "";//...: 2-byte eg MLB = "en"
            public byte CodeExtention = 0;//.....: 1-byte
            //00b: not specified
            //01b: normal caption
            //02b: visually impared
            //03b: director comments 1
            //04b: director comments 2
        }

        /// <summary>
        /// NumberOfPrograms and NumberOfCells are single bytes from the file, so they range from 0
        /// to 255. PChainInformation starts as 48 null slots.
        /// </summary>
        public class Program_Chain_Type
        {
            public byte NumberOfPrograms = 0;
            public byte NumberOfCells = 0;
            public DVD_Time_Type PlayBackTime = new DVD_Time_Type();
            public PGC_Cell_Info_Type[] PChainInformation = new PGC_Cell_Info_Type[MAX_CellReadFromAProgramChain];
        }

        public class IFO_VST_Parse //data structure of IFO File
        {
            public String IFO_FileName = "";
            public String FileType_Header = "";//.........: 12-byte string
            //VIDEO_TS.VOB.: VIDEO_TS.VOB
            //VMTS_01VOB..: VTS_01_0.VOB
            //VTS_01_VOB..: VTS_01_0.VOB
            //VTS_02_VOB..: VTS_02_0.VOB, etc.

            public int LastSectorOfTitle = 0;// ..........: 4-byte value, unsigned
            public int LastSectorOfIFO = 0;// .............: 4-byte value, unsigned
            // The VTS_01_1.VOB begins at the end of VTS_01_0.IFO.
            // It is possible to seek to any given LBA number within the file.

            public int VSTCategory = 0;//..................: 4-byte "034e5344" or 4890692
            public int VersionNumber = 0; //................: 2-byte version number (eg. "1234")

            public int EndByteAddress_VTS_MAT = 0;//........: 4-byte value (EBA of VMG,VTS)
            //DVD_MENU.IFO EBA = 0x390 + 1
            //VTS IFO EBA = (sectors*2048) - 1 (adjust for header)
            //VTSM IFO EBA = (sectors*2048) - 1 (adjust for header)
            //NOTE: these EBA values are sector aligned stored in IFO

            public int StartSector_MenuVOB = 0;
            public int StartSector_TitleVOB = 0;
            public int SectorPointer_VTS_TMAPTI;

            public int SectorPointer_VTS_PTT_SRPT = 0;
            public int SectorPointer_VTS_PGCI = 0;//.........: 4-byte Sector Pointer
            public int SectorPointer_VTSM_PGCI_UT = 0; //....: 4-byte Sector Pointer

            public int SectorPointer_VSTM_C_ADT = 0;//.......: 4-byte Sector Pointer
            public int SectorPointer_VSTM_VOBU_ADMAP = 0;//..: 4-byte Sector Pointer

            public int SectorPointer_VST_C_ADT = 0;//........: 4-byte Sector Pointer
            public int SectorPointer_VTS_VOBU_ADMAP = 0;//...: 4-byte Sector Pointer

            public int NumberOfProgramChains = 0;//.........: multiple 2-byte offsets
            public Program_Chain_Type[] ProgramChainInformation = new Program_Chain_Type[MAX_ProgramChainInformation];

            // menu audio and subpicture info

            public VideoAtt_VTS_VOBS_Type VideoAtt_VSTM_VOBS = new VideoAtt_VTS_VOBS_Type();

            public int NumOfAudioStreamsIn_VTSM_VOBS = 0;//...: number of audio streams associated with menu vobs
            public AudioAtt_VTSM_VTS_Type[] AudioAtt_VTSM_VOBS = new AudioAtt_VTSM_VTS_Type[8];

            public int NumSubPictureStreams_VTSM_VOBS = 0;
            public SubPictureAtt_VTSM_VTS_Type SubPictureAtt_VTSM_VOBS = new SubPictureAtt_VTSM_VTS_Type();

            // section 2 title audio and information

            public VideoAtt_VTS_VOBS_Type VideoAtt_VTS_VOBS = new VideoAtt_VTS_VOBS_Type();

            public int NumAudioStreams_VTS_VOBS = 0;//...: number of audio streams associated with menu vobs
            public AudioAtt_VTSM_VTS_Type[] AudioAtt_VTS_VOBS = new AudioAtt_VTSM_VTS_Type[8];

            public int NumSubPictureStreams_VTS_VOBS = 0;
            public SubPictureAtt_VTSM_VTS_Type[] SubPictureAtt_VTS_VOBS = new SubPictureAtt_VTSM_VTS_Type[32];
        }

        // io file from ifo
        // offset is in bytes, number of bytes to read is "count"

        private int priv_HexStrToHex(String ip_HexString)
        {
            return int.Parse(ip_HexString, NumberStyles.HexNumber);
        }

        /// <summary>
        /// Shows hh:mm:ss with two digits each and leaves out frame; a value over 99 shows three
        /// digits.
        /// </summary>
        public String PlayBackTimeToString(ref DVD_Time_Type PlayBack)
        {
            return PlayBack.hours.ToString("00") + ":" + PlayBack.minutes.ToString("00") + ":" + PlayBack.seconds.ToString("00");
        }

        private int priv_HexOffset(String ip_HexString)
        {
            return priv_HexStrToHex(ip_HexString);
        }

        /// <summary>
        /// Reads count bytes starting at off as one big-endian number: bytes 00 00 01 2C give
        /// "0000012C", which is 300. A run past the array end is cut at the end; if off lies beyond
        /// the end, the last count bytes are read instead. A four-byte value of 80 00 00 00 or more
        /// comes back negative, and a zero-length run throws FormatException.
        /// </summary>
        private int priv_StrBYTEtoHex(byte[] ipHex, int off, int count)
        {
            String mHexString = "";
            int ReturnValue = 0;
            int ly = off;
            int hy = (off + count <= ipHex.Length) ? off + count : ipHex.Length;
            if (ly > hy) { ly = ipHex.Length - count; hy = ipHex.Length; }
            for (int x = ly; x < hy; x++)
            {
                mHexString += ipHex[x].ToString("X2");
            }
            ReturnValue = int.Parse(mHexString, NumberStyles.HexNumber);
            return ReturnValue;
        }

        /// <summary>
        /// Turns a BCD byte into its decimal value by taking 6 off for each tens digit: 0x25 (37)
        /// becomes 37 - 12 = 25. Bytes 0 to 9 pass through unchanged.
        /// </summary>
        private Byte priv_HexTimeToDecTime(Byte AmountHex)
        {
            Byte ReturnVar = AmountHex;
            if (ReturnVar > 9)
            {
                if (ReturnVar < priv_HexStrToHex("20")) { ReturnVar = (Byte)((ReturnVar) - ((6))); }
                else if (ReturnVar < priv_HexStrToHex("30")) { ReturnVar = (Byte)((ReturnVar) - ((12))); }
                else if (ReturnVar < priv_HexStrToHex("40")) { ReturnVar = (Byte)((ReturnVar) - ((18))); }
                else if (ReturnVar < priv_HexStrToHex("50")) { ReturnVar = (Byte)((ReturnVar) - ((24))); }
                else if (ReturnVar < priv_HexStrToHex("60")) { ReturnVar = (Byte)((ReturnVar) - ((30))); }
            }
            return ReturnVar;
        }


        private const int MAXFILESIZE = 256;
        /// <summary>
        /// Sector pointers in the IFO count 2048-byte sectors, so a pointer of 3 means byte 6144.
        /// </summary>
        private const int ifo_SECTOR_SIZE = 2048;
        private const int ifo_CellInfoSize = 24;
        private const int MAX_CellReadFromAProgramChain = 48;
        private const int MAX_ProgramChainInformation = 24;		// max number of title pgc (movies)
        private const int DVD_VOB_CountLimit = 9;
        /// <summary>
        /// Static, so every ParseIFO shares it, and GetProgramChainsFromIFOs replaces it wholesale.
        /// </summary>
        public static IFO_VST_Parse[] mIFO_VTS_Array = new IFO_VST_Parse[DVD_VOB_CountLimit];
        public struct VTS_PTT_SRPT
        {
            public String PackedString;
            public int NumberOfTitles;
            public int EndAddress_VST_PTT;
            public int OffsetTo_PPT;
        };
        byte mOpenFile = 0;

        /// <summary>
        /// Returns an IFO_VST_Parse holding only defaults when the file does not exist. Header
        /// fields are read at fixed byte offsets as big-endian values.
        /// </summary>
        private IFO_VST_Parse priv_ParseIFO_VST(String ipFileName)
        {
            byte[] mFileData = new byte[0];
            // VIDEO_TS Data
            String mBuffer = "";
            IFO_VST_Parse ifo = new IFO_VST_Parse();
            if (File.Exists(ipFileName))
            {
                System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                mFileData = File.ReadAllBytes(ipFileName);
                mBuffer = encoding.GetString(mFileData);

                ifo.IFO_FileName = ipFileName;
                ifo.FileType_Header = encoding.GetString(mFileData, priv_HexOffset("0"), 12);
                ifo.LastSectorOfTitle = priv_StrBYTEtoHex(mFileData, priv_HexOffset("C"), 4);
                ifo.LastSectorOfIFO = priv_StrBYTEtoHex(mFileData, priv_HexOffset("1C"), 4);
                ifo.VersionNumber = priv_StrBYTEtoHex(mFileData, priv_HexOffset("20"), 2);
                ifo.VSTCategory = priv_StrBYTEtoHex(mFileData, priv_HexOffset("22"), 4);
                ifo.EndByteAddress_VTS_MAT = priv_StrBYTEtoHex(mFileData, priv_HexOffset("80"), 4);
                ifo.SectorPointer_VTS_PGCI = priv_StrBYTEtoHex(mFileData, priv_HexOffset("CC"), 4);
                // The PGCI table begins with the two-byte count of program chains.
                ifo.NumberOfProgramChains = priv_StrBYTEtoHex(mFileData, (ifo.SectorPointer_VTS_PGCI * ifo_SECTOR_SIZE), 2);
                // Replaces the default 24-slot array with one sized to the count read, so later
                // code can rely on its Length.
                ifo.ProgramChainInformation = new Program_Chain_Type[ifo.NumberOfProgramChains];

                // Chains are read only from files whose header contains "-VTS"; for other files
                // this array stays full of nulls.
                if (ifo.FileType_Header.Contains("-VTS"))
                {
                    for (int x = 0; x < ifo.NumberOfProgramChains; x++)
                    {
                        ifo.ProgramChainInformation[x] = priv_ProgramChainInformation(x, ref mBuffer, ref ifo, ref mFileData);
                    }
                }
            }

            return ifo;
        }
        private PGC_Cell_Info_Type priv_PChainInformation(int ProgramChainNumber, int CellNumber, ref byte[] tmpIFOFileIn, ref IFO_VST_Parse tmpIFO)
        {
            int r = 0;
            PGC_Cell_Info_Type cell = new PGC_Cell_Info_Type();

            r = (tmpIFO.SectorPointer_VTS_PGCI * ifo_SECTOR_SIZE) + priv_StrBYTEtoHex(tmpIFOFileIn, (tmpIFO.SectorPointer_VTS_PGCI * ifo_SECTOR_SIZE) + 1 + 12 + (ProgramChainNumber * 8), 4);
            cell.CellPlayBackTime.hours = priv_HexTimeToDecTime(tmpIFOFileIn[r + 4]);
            cell.CellPlayBackTime.minutes = priv_HexTimeToDecTime(tmpIFOFileIn[r + 5]);
            cell.CellPlayBackTime.seconds = priv_HexTimeToDecTime(tmpIFOFileIn[r + 6]);

            return cell;
        }

        /// <summary>
        /// Locates chain n through its 8-byte entry in the PGCI table: the four bytes at table
        /// start + 12 + 8·n give the chain's offset from the table start. With the table at sector
        /// 2, chain 1 reads bytes 4116 to 4119. q is the table start plus that offset.
        /// </summary>
        private Program_Chain_Type priv_ProgramChainInformation(int ProgramChainNumber, ref String IFO_FileBuffer, ref IFO_VST_Parse tmpIFO, ref byte[] tmpIFOFileIn)
        {
            Program_Chain_Type chain = new Program_Chain_Type();
            int r;
            int q;
            r = tmpIFO.SectorPointer_VTS_PGCI * ifo_SECTOR_SIZE;
            q = r + priv_StrBYTEtoHex(tmpIFOFileIn, r + 12 + ProgramChainNumber * 8, 4);
            // The guard covers bytes up to q + 6; if the chain lies beyond the file, a chain with
            // zero counts and zero time is returned.
            if ((q + 6) < tmpIFOFileIn.Length)
            {
                chain.NumberOfPrograms = tmpIFOFileIn[q + 2];
                chain.NumberOfCells = tmpIFOFileIn[q + 3];
                
                try
                {
                    // Printing the byte in hex and parsing the result as decimal decodes BCD: 0x45
                    // becomes "45", which is 45.
                    chain.PlayBackTime.hours = byte.Parse(tmpIFOFileIn[(q + 4)].ToString("X2"));
                }
                catch
                {
                    // A byte with a nibble above 9 has letters in its hex form, so that parse
                    // fails and the byte's plain decimal value is used instead: 0x3A gives 58.
                    chain.PlayBackTime.hours = byte.Parse(tmpIFOFileIn[(q + 4)].ToString("D2"));
                }
                try
                {
                    chain.PlayBackTime.minutes = byte.Parse(tmpIFOFileIn[(q + 5)].ToString("X2"));
                }
                catch
                {
                    chain.PlayBackTime.minutes = byte.Parse(tmpIFOFileIn[(q + 5)].ToString("D2"));
                }
                try
                {
                    chain.PlayBackTime.seconds = byte.Parse(tmpIFOFileIn[(q + 6)].ToString("X2"));
                }
                catch
                {
                    chain.PlayBackTime.seconds = byte.Parse(tmpIFOFileIn[(q + 6)].ToString("D2"));
                }
            }
            return chain;
        }

        public void GetProgramChainsFromIFOs(String dvddir)
        {
            // dvddir is joined to the file name directly, so it must end with a path separator.
            // Without VIDEO_TS.IFO nothing is read and mIFO_VTS_Array keeps its earlier value.
            if (!File.Exists(dvddir + "VIDEO_TS.IFO")) return;
            DirectoryInfo mDirInfo = new DirectoryInfo(dvddir);
            FileInfo[] IFOInfo = mDirInfo.GetFiles("*.IFO");
            // One slot fewer than the IFO files found, leaving out VIDEO_TS.IFO; a second file
            // matching "_TS.IFO" would leave a null slot at the end.
            mIFO_VTS_Array= new IFO_VST_Parse[IFOInfo.Length - 1];
            int mCounter = 0;
            // Entries are stored in the order GetFiles returns, which is not guaranteed to be
            // sorted by name.
            foreach (FileInfo mIFO in IFOInfo)
            {
                // Upper-casing first lets the check match "video_ts.ifo" as well as
                // "VIDEO_TS.IFO".
                if (!mIFO.FullName.ToUpper().Contains("_TS.IFO"))
                {
                    mIFO_VTS_Array[mCounter] = priv_ParseIFO_VST(mIFO.FullName);
                    mCounter++;
                }
            }
        }

    }
}
