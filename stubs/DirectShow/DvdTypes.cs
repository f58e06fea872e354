// Stand-in for DirectShowLib.Dvd's interfaces, enums and attribute structures: the members that
// the program calls on the DVD graph builder and navigator, with Windows' DVD attribute names.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace DirectShowLib.Dvd
{
    public enum DvdDomain
    {
        FirstPlay = 1,
        VideoManagerMenu = 2,
        VideoTitleSetMenu = 3,
        Title = 4,
        Stop = 5
    }

    public enum DvdDiscSide
    {
        SideA = 1,
        SideB = 2
    }

    [Flags]
    public enum DvdCmdFlags
    {
        None = 0,
        Flush = 1,
        SendEvents = 2,
        Block = 4
    }

    public enum DvdOptionFlag
    {
        ResetOnStop = 1,
        HMSFTimeCodeEvents = 3
    }

    public enum DvdMenuId
    {
        Title = 2,
        Root = 3
    }

    public enum DvdRelativeButton
    {
        Upper = 1,
        Lower = 2,
        Left = 3,
        Right = 4
    }

    [Flags]
    public enum DvdTimeCodeFlags
    {
        None = 0,
        FPS25 = 1,
        FPS30 = 2
    }

    public enum DvdTextCharSet
    {
        CharSet_Unicode = 0,
        CharSet_ISO8859_1 = 3
    }

    public enum DvdTextStringType
    {
        DVD_General_Name = 0x30
    }

    public enum DvdTitleAppMode
    {
        NotSpecified = 0
    }

    public enum DvdVideoCompression
    {
        Other = 0,
        Mpeg1 = 1,
        Mpeg2 = 2
    }

    public enum DvdAudioFormat
    {
        AC3 = 0,
        MPEG1 = 1,
        MPEG2 = 3,
        LPCM = 5,
        DTS = 6,
        Other = 8
    }

    // The numbers are the code extension byte of the IFO's audio attributes.
    public enum DvdAudioLangExt
    {
        NotSpecified = 0,
        Captions = 1,
        VisuallyImpaired = 2,
        DirectorComments1 = 3,
        DirectorComments2 = 4
    }

    // The numbers are the code extension byte of the IFO's subpicture attributes.
    public enum DvdSubPictureLangExt
    {
        NotSpecified = 0,
        CaptionNormal = 1,
        CaptionBig = 2,
        CaptionChildren = 3,
        CCNormal = 5,
        CCBig = 6,
        CCChildren = 7,
        Forced = 9,
        DirectorCommentsNormal = 13,
        DirectorCommentsBig = 14,
        DirectorCommentsChildren = 15
    }

    /// <summary>
    /// Only this flag is kept; DirectShowLib's structure also reports other render failures, such
    /// as an invalid DVD volume and failed streams.
    /// </summary>
    public struct AMDvdRenderStatus
    {
        // Set when the graph was rendered without a DVD directory.
        public bool bDvdVolUnknown;
    }

    // No field of the decoder's capabilities is read.
    public struct DvdDecoderCaps
    {
    }

    public class DvdHMSFTimeCode
    {
        public byte bHours;
        public byte bMinutes;
        public byte bSeconds;
        public byte bFrames;
    }

    public struct DvdPlaybackLocation2
    {
        public int TitleNum;
        public int ChapterNum;
        public DvdHMSFTimeCode TimeCode;
        public DvdTimeCodeFlags TimeCodeFlags;
    }

    public struct DvdVideoAttributes
    {
        public bool panscanPermitted;
        public bool letterboxPermitted;
        public int aspectX;
        public int aspectY;
        public int frameRate;
        public int frameHeight;
        public DvdVideoCompression compression;
        public int sourceResolutionX;
        public int sourceResolutionY;
        public bool isSourceLetterboxed;
        public bool isFilmMode;
    }

    public struct DvdAudioAttributes
    {
        public DvdAudioFormat AudioFormat;
        public int dwFrequency;
        public byte bQuantization;
        public byte bNumberOfChannels;
        public int Language;
        public DvdAudioLangExt LanguageExtension;
    }

    public struct DvdMUAMixingInfo
    {
        public bool fMixTo0;
        public bool fMixTo1;
        public bool fMix0InPhase;
        public bool fMix1InPhase;
        public int dwSpeakerPosition;
    }

    public struct DvdMultichannelAudioAttributes
    {
        // One entry for each of the eight channels.
        public DvdMUAMixingInfo[] Info;
    }

    public struct DvdSubpictureAttributes
    {
        public int Language;
        public DvdSubPictureLangExt LanguageExtension;
    }

    public struct DvdMenuAttributes
    {
        // Region n + 1 at index n; true when the disc is not playable there (the VMG region mask).
        public bool[] fCompatibleRegion;
    }

    public class DvdTitleAttributes
    {
        public DvdTitleAppMode AppMode;
        public DvdVideoAttributes VideoAttributes;
        public int ulNumberOfAudioStreams;
        public DvdAudioAttributes[] AudioAttributes;
        public DvdMultichannelAudioAttributes[] MultichannelAudioAttributes;
        public int ulNumberOfSubpictureStreams;
        public DvdSubpictureAttributes[] SubpictureAttributes;
    }

    public struct SPRMArray
    {
        // The navigator's 24 system parameters.
        public short[] sprms;
    }

    /// <summary>
    /// Empty in this stub; the library's IDvdCmd has WaitForStart and WaitForEnd to wait on a
    /// command.
    /// </summary>
    [Guid("e8d82502-50f5-45cc-adf3-aaf040e52d9a")]
    public interface IDvdCmd
    {
    }

    [Guid("d3e14597-e2e5-449c-bb44-260849523aa1")]
    public interface IDvdGraphBuilder
    {
        int GetFiltergraph(out IGraphBuilder ppGB);
        int GetDvdInterface(Guid riid, out object ppvIF);
        int RenderDvdVideoVolume(string lpcwszPathName, int dwFlags, out AMDvdRenderStatus pStatus);
    }

    [Guid("ab4deb4e-a5b8-46ab-b3e5-001f54b1a227")]
    public interface IDvdControl2
    {
        int PlayTitle(int ulTitle, DvdCmdFlags dwFlags, out IDvdCmd ppCmd);
        int PlayChapterInTitle(int ulTitle, int ulChapter, DvdCmdFlags dwFlags, out IDvdCmd ppCmd);
        int PlayNextChapter(DvdCmdFlags dwFlags, out IDvdCmd ppCmd);
        int PlayPrevChapter(DvdCmdFlags dwFlags, out IDvdCmd ppCmd);
        int ShowMenu(DvdMenuId MenuID, DvdCmdFlags dwFlags, out IDvdCmd ppCmd);
        int SelectRelativeButton(DvdRelativeButton buttonDir);
        int ActivateButton();
        int SelectAtPosition(Point point);
        int ActivateAtPosition(Point point);
        int StillOff();
        int SetDVDDirectory(string pszwPath);
        int SetOption(DvdOptionFlag flag, bool fState);
    }

    [Guid("47b11851-3be1-4334-9d19-c454f91131cb")]
    public interface IDvdInfo2
    {
        int GetCurrentLocation(out DvdPlaybackLocation2 pLocation);
        int GetCurrentAngle(out int pulAnglesAvailable, out int pulCurrentAngle);
        int GetCurrentVideoAttributes(out DvdVideoAttributes pATR);
        int GetAllSPRMs(ref SPRMArray pRegisterArray);
        int GetDVDVolumeInfo(out int pulNumOfVolumes, out int pulVolume, out DvdDiscSide pSide, out int pulNumOfTitles);
        int GetDiscID(string pszwPath, out long pullDiscID);
        int GetNumberOfChapters(int ulTitle, out int pulNumOfChapters);
        int GetVMGAttributes(ref DvdMenuAttributes pATR);
        int GetTitleAttributes(int ulTitle, out DvdMenuAttributes pMenu, DvdTitleAttributes pTitle);
        int GetDecoderCaps(ref DvdDecoderCaps pCaps);
        int GetDefaultMenuLanguage(ref int pLanguage);
        int GetDefaultAudioLanguage(ref int pLanguage, ref DvdAudioLangExt pAudioExtension);
        int GetDefaultSubpictureLanguage(ref int pLanguage, ref DvdSubPictureLangExt pSubpictureExtension);
        int GetDVDTextNumberOfLanguages(out int pulNumOfLangs);
        int GetDVDTextLanguageInfo(int ulLangIndex, out int pulNumOfStrings, out int pLangCode, out DvdTextCharSet pbCharacterSet);
        int GetDVDTextStringAsNative(int ulLangIndex, int ulStringIndex, StringBuilder pbBuffer, int ulMaxBufferSize, out int pulActualSize, out DvdTextStringType pType);
        int GetCmdFromEvent(IntPtr lParam1, out IDvdCmd pCmdObj);
    }
}
