// Stand-in for the BDInfo library's TSStream, TSVideoStream and TSAudioStream: the streams that a
// playlist's STN table lists, with the attributes written there (no stream is measured, so bit
// rates are 0 and no stream is hidden).
using System.Globalization;

namespace BDInfo
{
    public enum TSStreamType
    {
        UNKNOWN,
        MPEG1_VIDEO,
        MPEG2_VIDEO,
        AVC_VIDEO,
        MVC_VIDEO,
        VC1_VIDEO,
        MPEG2_AUDIO,
        LPCM_AUDIO,
        AC3_AUDIO,
        AC3_PLUS_AUDIO,
        AC3_PLUS_SECONDARY_AUDIO,
        AC3_TRUE_HD_AUDIO,
        DTS_AUDIO,
        DTS_HD_AUDIO,
        DTS_HD_SECONDARY_AUDIO,
        DTS_HD_MASTER_AUDIO,
        PRESENTATION_GRAPHICS,
        INTERACTIVE_GRAPHICS,
        SUBTITLE
    }

    public class TSStream
    {
        public ushort PID;
        public TSStreamType StreamType;
        /// <summary>
        /// A plain field here, so only the constructor fills LanguageName from it and a later
        /// change of LanguageCode leaves LanguageName as it was, whereas BDInfo's LanguageCode
        /// setter also updates LanguageName.
        /// </summary>
        public string LanguageCode = "";
        public string LanguageName = "";
        public int AngleIndex;
        public bool IsHidden;
        public long BitRate;
        public long ActiveBitRate;

        public TSStream(TSStreamType streamType, ushort pid, string languageCode)
        {
            this.StreamType = streamType;
            this.PID = pid;
            this.LanguageCode = languageCode;
            this.LanguageName = GetLanguageName(languageCode);
        }

        // The stream type for an STN coding type.
        public static TSStreamType GetStreamType(byte codingType)
        {
            switch (codingType)
            {
                case 0x01: return TSStreamType.MPEG1_VIDEO;
                case 0x02: return TSStreamType.MPEG2_VIDEO;
                case 0x1B: return TSStreamType.AVC_VIDEO;
                case 0x20: return TSStreamType.MVC_VIDEO;
                case 0xEA: return TSStreamType.VC1_VIDEO;
                case 0x03:
                case 0x04: return TSStreamType.MPEG2_AUDIO;
                case 0x80: return TSStreamType.LPCM_AUDIO;
                case 0x81: return TSStreamType.AC3_AUDIO;
                case 0x82: return TSStreamType.DTS_AUDIO;
                case 0x83: return TSStreamType.AC3_TRUE_HD_AUDIO;
                case 0x84: return TSStreamType.AC3_PLUS_AUDIO;
                case 0x85: return TSStreamType.DTS_HD_AUDIO;
                case 0x86: return TSStreamType.DTS_HD_MASTER_AUDIO;
                case 0xA1: return TSStreamType.AC3_PLUS_SECONDARY_AUDIO;
                case 0xA2: return TSStreamType.DTS_HD_SECONDARY_AUDIO;
                case 0x90: return TSStreamType.PRESENTATION_GRAPHICS;
                case 0x91: return TSStreamType.INTERACTIVE_GRAPHICS;
                case 0x92: return TSStreamType.SUBTITLE;
                default: return TSStreamType.UNKNOWN;
            }
        }

        public bool IsVideoStream
        {
            get
            {
                switch (this.StreamType)
                {
                    case TSStreamType.MPEG1_VIDEO:
                    case TSStreamType.MPEG2_VIDEO:
                    case TSStreamType.AVC_VIDEO:
                    case TSStreamType.MVC_VIDEO:
                    case TSStreamType.VC1_VIDEO:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool IsAudioStream
        {
            get
            {
                switch (this.StreamType)
                {
                    case TSStreamType.MPEG2_AUDIO:
                    case TSStreamType.LPCM_AUDIO:
                    case TSStreamType.AC3_AUDIO:
                    case TSStreamType.AC3_PLUS_AUDIO:
                    case TSStreamType.AC3_PLUS_SECONDARY_AUDIO:
                    case TSStreamType.AC3_TRUE_HD_AUDIO:
                    case TSStreamType.DTS_AUDIO:
                    case TSStreamType.DTS_HD_AUDIO:
                    case TSStreamType.DTS_HD_SECONDARY_AUDIO:
                    case TSStreamType.DTS_HD_MASTER_AUDIO:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool IsGraphicsStream
        {
            get
            {
                return this.StreamType == TSStreamType.PRESENTATION_GRAPHICS ||
                    this.StreamType == TSStreamType.INTERACTIVE_GRAPHICS;
            }
        }

        public bool IsTextStream
        {
            get { return this.StreamType == TSStreamType.SUBTITLE; }
        }

        // The host's name for the codec: the audio names are those of its audio format list.
        public string CodeDVDPName
        {
            get
            {
                switch (this.StreamType)
                {
                    case TSStreamType.MPEG1_VIDEO: return "MPEG-1";
                    case TSStreamType.MPEG2_VIDEO: return "MPEG-2";
                    case TSStreamType.AVC_VIDEO: return "MPEG-4 AVC";
                    case TSStreamType.MVC_VIDEO: return "MPEG-4 MVC";
                    case TSStreamType.VC1_VIDEO: return "VC-1";
                    case TSStreamType.MPEG2_AUDIO: return "MPEG-2";
                    case TSStreamType.LPCM_AUDIO: return "PCM";
                    case TSStreamType.AC3_AUDIO: return "Dolby Digital";
                    case TSStreamType.AC3_PLUS_AUDIO:
                    case TSStreamType.AC3_PLUS_SECONDARY_AUDIO: return "Dolby Digital Plus";
                    case TSStreamType.AC3_TRUE_HD_AUDIO: return "Dolby TrueHD";
                    case TSStreamType.DTS_AUDIO: return "DTS";
                    case TSStreamType.DTS_HD_AUDIO:
                    case TSStreamType.DTS_HD_SECONDARY_AUDIO: return "DTS-HD High Res";
                    case TSStreamType.DTS_HD_MASTER_AUDIO: return "DTS-HD Master Audio";
                    case TSStreamType.PRESENTATION_GRAPHICS: return "Presentation Graphics";
                    case TSStreamType.INTERACTIVE_GRAPHICS: return "Interactive Graphics";
                    case TSStreamType.SUBTITLE: return "Subtitle";
                    default: return "Unknown";
                }
            }
        }

        /// <summary>
        /// Graphics and subtitle streams, made as plain TSStream here, get an empty description,
        /// whereas BDInfo declares Description abstract and gives those streams classes of their
        /// own.
        /// </summary>
        public virtual string Description
        {
            get { return ""; }
        }

        // A copy of this stream as carried by another angle of a multi-angle play item.
        public TSStream CloneForAngle(int angleIndex)
        {
            TSStream stream = (TSStream)this.MemberwiseClone();
            stream.AngleIndex = angleIndex;
            return stream;
        }

        // The English name of an ISO 639-2 language code, or the code itself when unknown.
        public static string GetLanguageName(string languageCode)
        {
            // Names here come from the .NET neutral cultures rather than from BDInfo's own table
            // of ISO 639-2 codes.
            if (string.IsNullOrEmpty(languageCode))
            {
                return "";
            }
            string code = languageCode.ToLower();
            // Bibliographic codes that differ from the terminology codes the cultures use.
            switch (code)
            {
                case "fre": code = "fra"; break;
                case "ger": code = "deu"; break;
                case "chi": code = "zho"; break;
                case "dut": code = "nld"; break;
                case "cze": code = "ces"; break;
                case "gre": code = "ell"; break;
                case "rum": code = "ron"; break;
                case "slo": code = "slk"; break;
                case "ice": code = "isl"; break;
                case "per": code = "fas"; break;
            }
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
            {
                if (culture.ThreeLetterISOLanguageName == code && culture.Name != "")
                {
                    return culture.EnglishName;
                }
            }
            return languageCode;
        }
    }

    public class TSVideoStream : TSStream
    {
        public int Height;
        public bool IsInterlaced;
        public double FrameRate;

        // format: 1 480i, 2 576i, 3 480p, 4 1080i, 5 720p, 6 1080p, 7 576p;
        // rate: 1 23.976, 2 24, 3 25, 4 29.97, 6 50, 7 59.94.
        public TSVideoStream(TSStreamType streamType, ushort pid, int format, int rate)
            : base(streamType, pid, "")
        {
            switch (format)
            {
                case 1: this.Height = 480; this.IsInterlaced = true; break;
                case 2: this.Height = 576; this.IsInterlaced = true; break;
                case 3: this.Height = 480; break;
                case 4: this.Height = 1080; this.IsInterlaced = true; break;
                case 5: this.Height = 720; break;
                case 6: this.Height = 1080; break;
                case 7: this.Height = 576; break;
            }
            switch (rate)
            {
                case 1: this.FrameRate = 24000.0 / 1001; break;
                case 2: this.FrameRate = 24; break;
                case 3: this.FrameRate = 25; break;
                case 4: this.FrameRate = 30000.0 / 1001; break;
                case 6: this.FrameRate = 50; break;
                case 7: this.FrameRate = 60000.0 / 1001; break;
            }
        }

        // For example "1080p / 23.976 fps".
        public override string Description
        {
            get
            {
                if (this.Height == 0)
                {
                    return "";
                }
                string text = string.Format("{0}{1}", this.Height, this.IsInterlaced ? "i" : "p");
                if (this.FrameRate > 0)
                {
                    // Only height, scan type and frame rate appear here, whereas BDInfo's video
                    // description also gives details read from the scanned stream, such as aspect
                    // ratio and codec profile.
                    text += string.Format(CultureInfo.InvariantCulture, " / {0:0.###} fps", this.FrameRate);
                }
                return text;
            }
        }
    }

    public class TSAudioStream : TSStream
    {
        public int ChannelCount;
        public int LFE;
        public int SampleRate;

        // layout: 1 mono, 3 stereo, 6 multi-channel, 12 stereo and multi-channel. The playlist
        // does not say how many channels a multi-channel stream has; it is taken as 5.1.
        // rate: 1 48 kHz, 4 96 kHz, 5 192 kHz, 12 192 kHz (48 kHz core), 14 96 kHz (48 kHz core).
        public TSAudioStream(TSStreamType streamType, ushort pid, int layout, int rate, string languageCode)
            : base(streamType, pid, languageCode)
        {
            switch (layout)
            {
                case 1: this.ChannelCount = 1; break;
                case 3: this.ChannelCount = 2; break;
                case 6:
                case 12: this.ChannelCount = 5; this.LFE = 1; break;
            }
            switch (rate)
            {
                case 1: this.SampleRate = 48000; break;
                case 4:
                case 14: this.SampleRate = 96000; break;
                case 5:
                case 12: this.SampleRate = 192000; break;
            }
        }

        // The channel layout first, for example "5.1 / 48 kHz".
        public override string Description
        {
            get
            {
                string text = string.Format("{0}.{1}", this.ChannelCount, this.LFE);
                if (this.SampleRate > 0)
                {
                    // Only channels and sample rate appear here, whereas BDInfo's audio
                    // description also gives details measured in the scanned stream, such as bit
                    // rate.
                    text += string.Format(" / {0} kHz", this.SampleRate / 1000);
                }
                return text;
            }
        }
    }
}
