// Stand-in for the DirectShow DVD navigator (IDvdControl2, IDvdInfo2): it decodes nothing, but
// answers from the disc's IFO files, keeps the playback state (domain, title, chapter, angle,
// time, menu button) and reports its changes as DVD events.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace DirectShowLib.Dvd
{
    internal class DvdNavigator : IDvdControl2, IDvdInfo2
    {
        // DVD menus hold at most 36 buttons.
        private const int MaxButtons = 36;

        private DvdDisc disc;
        private DvdDomain domain = DvdDomain.Stop;
        private int title;
        private int chapter;
        private int angle;
        private int button;
        private bool resetOnStop = true;

        // Set by the HMSFTimeCodeEvents option: the graph then sends the time while it runs.
        internal bool HmsfTimeEvents;

        // The DVD events that the navigator's changes cause (code, p1, p2), queued by the graph.
        internal event Action<EventCode, int, int> Changed;

        // The time counts from the start of the current chapter: without the program chains the
        // chapters' start times are not known. The clock runs while the graph runs.
        private TimeSpan baseTime;
        private readonly Stopwatch clock = new Stopwatch();

        // The player's preferred languages: those of the user's culture, no extension.
        private readonly int defaultLanguage = CultureInfo.CurrentUICulture.LCID;

        // Graph state changes, called by the filter graph.
        internal void Run()
        {
            this.Cue();
            this.clock.Start();
        }

        internal void Pause()
        {
            this.Cue();
            this.clock.Stop();
        }

        internal void Stop()
        {
            this.clock.Stop();
            if (this.resetOnStop)
            {
                this.Enter(DvdDomain.Stop);
                this.title = 0;
                this.chapter = 0;
                this.angle = 0;
                this.baseTime = TimeSpan.Zero;
                this.clock.Reset();
            }
        }

        // One step moves the time on by frames of the current title.
        internal void Step(int frames)
        {
            int fps = this.FramesPerSecond();
            this.baseTime += TimeSpan.FromTicks((frames * TimeSpan.TicksPerSecond + fps - 1) / fps);
        }

        // Starting from the stop domain plays the first title, as a first-play program chain does.
        private void Cue()
        {
            if (this.disc != null && this.domain == DvdDomain.Stop && this.disc.Titles.Length > 0)
            {
                this.Enter(DvdDomain.FirstPlay);
                this.Go(1, 1);
            }
        }

        private void Report(EventCode code, int p1, int p2)
        {
            if (this.Changed != null)
            {
                this.Changed(code, p1, p2);
            }
        }

        // Moves to a domain and reports it; a menu shown reports its buttons (those of the IFO's
        // menus are not read: as many as a menu may hold), a menu left reports none.
        private void Enter(DvdDomain newDomain)
        {
            bool wasMenu = this.InMenu();
            if (newDomain != this.domain)
            {
                this.domain = newDomain;
                this.Report(EventCode.DvdDomainChange, (int)newDomain, 0);
            }
            if (this.InMenu())
            {
                this.Report(EventCode.DvdButtonChange, MaxButtons, this.button);
            }
            else if (wasMenu)
            {
                this.Report(EventCode.DvdButtonChange, 0, 0);
            }
        }

        private void Go(int newTitle, int newChapter)
        {
            bool titleChange = newTitle != this.title;
            if (titleChange)
            {
                this.angle = 1;
            }
            this.Enter(DvdDomain.Title);
            this.title = newTitle;
            this.chapter = newChapter;
            if (titleChange)
            {
                this.Report(EventCode.DvdTitleChange, newTitle, 0);
            }
            this.Report(EventCode.DvdChapterStart, newChapter, 0);
            this.baseTime = TimeSpan.Zero;
            if (this.clock.IsRunning)
            {
                this.clock.Restart();
            }
            else
            {
                this.clock.Reset();
            }
        }

        private bool ValidTitle(int number)
        {
            return number >= 1 && number <= this.disc.Titles.Length;
        }

        private int FramesPerSecond()
        {
            DvdDisc.TitleSet set = this.CurrentTitleSet();
            return set != null && set.Video.frameRate == 50 ? 25 : 30;
        }

        // The title set of the current title, or of the first when none is playing.
        private DvdDisc.TitleSet CurrentTitleSet()
        {
            if (this.disc == null || this.disc.Titles.Length == 0)
            {
                return null;
            }
            return this.disc.GetTitleSet(this.disc.Titles[Math.Max(this.title, 1) - 1].TitleSet);
        }

        private bool InMenu()
        {
            return this.domain == DvdDomain.VideoManagerMenu || this.domain == DvdDomain.VideoTitleSetMenu;
        }

        #region IDvdControl2

        public int SetDVDDirectory(string pszwPath)
        {
            string folder = DvdDisc.FindFolder(pszwPath);
            if (folder == null)
            {
                return HResult.VFW_E_DVD_NO_VIDEO_TS;
            }
            // The disc already loaded keeps its playback position.
            if (this.disc != null && string.Equals(this.disc.Folder, folder, StringComparison.OrdinalIgnoreCase))
            {
                return HResult.S_OK;
            }
            this.disc = DvdDisc.Open(folder);
            this.Enter(DvdDomain.Stop);
            this.title = 0;
            this.chapter = 0;
            this.angle = 0;
            this.baseTime = TimeSpan.Zero;
            if (this.clock.IsRunning)
            {
                this.clock.Restart();
                this.Cue();
            }
            else
            {
                this.clock.Reset();
            }
            return HResult.S_OK;
        }

        public int SetOption(DvdOptionFlag flag, bool fState)
        {
            switch (flag)
            {
                case DvdOptionFlag.ResetOnStop:
                    this.resetOnStop = fState;
                    return HResult.S_OK;
                case DvdOptionFlag.HMSFTimeCodeEvents:
                    this.HmsfTimeEvents = fState;
                    return HResult.S_OK;
                default:
                    return HResult.E_INVALIDARG;
            }
        }

        // No command object is handed out: no command events are sent, so none would complete.
        public int PlayTitle(int ulTitle, DvdCmdFlags dwFlags, out IDvdCmd ppCmd)
        {
            ppCmd = null;
            if (this.disc == null)
            {
                return HResult.E_UNEXPECTED;
            }
            if (!this.ValidTitle(ulTitle) || this.disc.Titles[ulTitle - 1].Chapters < 1)
            {
                return HResult.E_INVALIDARG;
            }
            this.Go(ulTitle, 1);
            return HResult.S_OK;
        }

        public int PlayChapterInTitle(int ulTitle, int ulChapter, DvdCmdFlags dwFlags, out IDvdCmd ppCmd)
        {
            ppCmd = null;
            if (this.disc == null)
            {
                return HResult.E_UNEXPECTED;
            }
            if (!this.ValidTitle(ulTitle) || ulChapter < 1 || ulChapter > this.disc.Titles[ulTitle - 1].Chapters)
            {
                return HResult.E_INVALIDARG;
            }
            this.Go(ulTitle, ulChapter);
            return HResult.S_OK;
        }

        public int PlayNextChapter(DvdCmdFlags dwFlags, out IDvdCmd ppCmd)
        {
            ppCmd = null;
            return this.StepChapter(1);
        }

        public int PlayPrevChapter(DvdCmdFlags dwFlags, out IDvdCmd ppCmd)
        {
            ppCmd = null;
            return this.StepChapter(-1);
        }

        // Moves by chapters within the current title, failing past either end.
        private int StepChapter(int by)
        {
            if (this.disc == null)
            {
                return HResult.E_UNEXPECTED;
            }
            if (this.domain != DvdDomain.Title)
            {
                return HResult.VFW_E_DVD_INVALIDDOMAIN;
            }
            if (this.chapter + by < 1 || this.chapter + by > this.disc.Titles[this.title - 1].Chapters)
            {
                return HResult.E_INVALIDARG;
            }
            this.Go(this.title, this.chapter + by);
            return HResult.S_OK;
        }

        // The title menu is the video manager's, the root menu the title set's; a menu keeps the
        // title and chapter to go back to, and starts on its first button.
        public int ShowMenu(DvdMenuId MenuID, DvdCmdFlags dwFlags, out IDvdCmd ppCmd)
        {
            ppCmd = null;
            if (this.disc == null)
            {
                return HResult.E_UNEXPECTED;
            }
            if (this.domain == DvdDomain.Stop)
            {
                return HResult.VFW_E_DVD_INVALIDDOMAIN;
            }
            this.button = 1;
            this.Enter(MenuID == DvdMenuId.Title ? DvdDomain.VideoManagerMenu : DvdDomain.VideoTitleSetMenu);
            return HResult.S_OK;
        }

        public int SelectRelativeButton(DvdRelativeButton buttonDir)
        {
            if (!this.InMenu())
            {
                return HResult.VFW_E_DVD_INVALIDDOMAIN;
            }
            if (buttonDir == DvdRelativeButton.Upper || buttonDir == DvdRelativeButton.Left)
            {
                this.button = Math.Max(this.button - 1, 1);
            }
            else
            {
                this.button = Math.Min(this.button + 1, MaxButtons);
            }
            return HResult.S_OK;
        }

        // The buttons' places are not known, so a position keeps the selected button.
        public int SelectAtPosition(Point point)
        {
            return this.InMenu() ? HResult.S_OK : HResult.VFW_E_DVD_INVALIDDOMAIN;
        }

        // Activating a button leaves the menu and goes back to the title.
        public int ActivateButton()
        {
            if (!this.InMenu())
            {
                return HResult.VFW_E_DVD_INVALIDDOMAIN;
            }
            this.Enter(DvdDomain.Title);
            return HResult.S_OK;
        }

        public int ActivateAtPosition(Point point)
        {
            if (!this.InMenu())
            {
                return HResult.VFW_E_DVD_INVALIDDOMAIN;
            }
            this.Enter(DvdDomain.Title);
            return HResult.S_OK;
        }

        // The stand-in has no still frames to release.
        public int StillOff()
        {
            return HResult.S_OK;
        }

        #endregion

        #region IDvdInfo2

        public int GetCurrentLocation(out DvdPlaybackLocation2 pLocation)
        {
            int fps = this.FramesPerSecond();
            TimeSpan time = this.baseTime + this.clock.Elapsed;
            pLocation = new DvdPlaybackLocation2();
            pLocation.TitleNum = this.title;
            pLocation.ChapterNum = this.chapter;
            pLocation.TimeCode = new DvdHMSFTimeCode
            {
                bHours = (byte)time.Hours,
                bMinutes = (byte)time.Minutes,
                bSeconds = (byte)time.Seconds,
                bFrames = (byte)(time.Ticks % TimeSpan.TicksPerSecond * fps / TimeSpan.TicksPerSecond)
            };
            pLocation.TimeCodeFlags = fps == 25 ? DvdTimeCodeFlags.FPS25 : DvdTimeCodeFlags.FPS30;
            return HResult.S_OK;
        }

        // Angles are those of the current title; outside a title there are none.
        public int GetCurrentAngle(out int pulAnglesAvailable, out int pulCurrentAngle)
        {
            pulAnglesAvailable = 0;
            pulCurrentAngle = 0;
            if (this.disc != null && this.domain == DvdDomain.Title)
            {
                pulAnglesAvailable = this.disc.Titles[this.title - 1].Angles;
                pulCurrentAngle = this.angle;
            }
            return HResult.S_OK;
        }

        public int GetCurrentVideoAttributes(out DvdVideoAttributes pATR)
        {
            DvdDisc.TitleSet set = this.CurrentTitleSet();
            pATR = set == null ? new DvdVideoAttributes() : set.Video;
            return set == null ? HResult.E_UNEXPECTED : HResult.S_OK;
        }

        // SPRM 3 angle, 4 title, 5 title in its title set, 7 chapter, 8 selected button (times 1024).
        public int GetAllSPRMs(ref SPRMArray pRegisterArray)
        {
            pRegisterArray.sprms = new short[24];
            pRegisterArray.sprms[3] = (short)this.angle;
            pRegisterArray.sprms[4] = (short)this.title;
            pRegisterArray.sprms[5] = (short)(this.disc != null && this.title > 0 ? this.disc.Titles[this.title - 1].TitleInSet : 0);
            pRegisterArray.sprms[7] = (short)this.chapter;
            pRegisterArray.sprms[8] = (short)(this.button << 10);
            return HResult.S_OK;
        }

        public int GetDVDVolumeInfo(out int pulNumOfVolumes, out int pulVolume, out DvdDiscSide pSide, out int pulNumOfTitles)
        {
            if (this.disc == null)
            {
                pulNumOfVolumes = 0;
                pulVolume = 0;
                pSide = DvdDiscSide.SideA;
                pulNumOfTitles = 0;
                return HResult.E_UNEXPECTED;
            }
            pulNumOfVolumes = this.disc.Volumes;
            pulVolume = this.disc.VolumeNumber;
            pSide = this.disc.Side;
            pulNumOfTitles = this.disc.Titles.Length;
            return HResult.S_OK;
        }

        // The ID of the disc in the given folder, or of the disc loaded when no path is given.
        public int GetDiscID(string pszwPath, out long pullDiscID)
        {
            pullDiscID = 0;
            string folder = string.IsNullOrEmpty(pszwPath) ? (this.disc == null ? null : this.disc.Folder) : DvdDisc.FindFolder(pszwPath);
            if (folder == null)
            {
                return HResult.VFW_E_DVD_NO_VIDEO_TS;
            }
            pullDiscID = DvdDisc.ComputeId(folder);
            return HResult.S_OK;
        }

        public int GetNumberOfChapters(int ulTitle, out int pulNumOfChapters)
        {
            pulNumOfChapters = 0;
            if (this.disc == null)
            {
                return HResult.E_UNEXPECTED;
            }
            if (!this.ValidTitle(ulTitle))
            {
                return HResult.E_INVALIDARG;
            }
            pulNumOfChapters = this.disc.Titles[ulTitle - 1].Chapters;
            return HResult.S_OK;
        }

        public int GetVMGAttributes(ref DvdMenuAttributes pATR)
        {
            pATR = this.MenuAttributes();
            return this.disc == null ? HResult.E_UNEXPECTED : HResult.S_OK;
        }

        private DvdMenuAttributes MenuAttributes()
        {
            DvdMenuAttributes menu = new DvdMenuAttributes();
            menu.fCompatibleRegion = this.disc == null ? new bool[8] : (bool[])this.disc.RegionMask.Clone();
            return menu;
        }

        public int GetTitleAttributes(int ulTitle, out DvdMenuAttributes pMenu, DvdTitleAttributes pTitle)
        {
            pMenu = this.MenuAttributes();
            if (this.disc == null)
            {
                return HResult.E_UNEXPECTED;
            }
            if (!this.ValidTitle(ulTitle))
            {
                return HResult.E_INVALIDARG;
            }
            DvdDisc.TitleSet set = this.disc.GetTitleSet(this.disc.Titles[ulTitle - 1].TitleSet);
            pTitle.AppMode = DvdTitleAppMode.NotSpecified;
            pTitle.VideoAttributes = set.Video;
            pTitle.ulNumberOfAudioStreams = set.Audio.Length;
            pTitle.AudioAttributes = new DvdAudioAttributes[8];
            set.Audio.CopyTo(pTitle.AudioAttributes, 0);
            // The IFO's multichannel (karaoke) mixing data is not read: no channel has mixing.
            pTitle.MultichannelAudioAttributes = new DvdMultichannelAudioAttributes[8];
            for (int i = 0; i < 8; i++)
            {
                pTitle.MultichannelAudioAttributes[i].Info = new DvdMUAMixingInfo[8];
            }
            pTitle.ulNumberOfSubpictureStreams = set.Subpictures.Length;
            pTitle.SubpictureAttributes = new DvdSubpictureAttributes[32];
            set.Subpictures.CopyTo(pTitle.SubpictureAttributes, 0);
            return HResult.S_OK;
        }

        public int GetDecoderCaps(ref DvdDecoderCaps pCaps)
        {
            return HResult.S_OK;
        }

        public int GetDefaultMenuLanguage(ref int pLanguage)
        {
            pLanguage = this.defaultLanguage;
            return HResult.S_OK;
        }

        public int GetDefaultAudioLanguage(ref int pLanguage, ref DvdAudioLangExt pAudioExtension)
        {
            pLanguage = this.defaultLanguage;
            pAudioExtension = DvdAudioLangExt.NotSpecified;
            return HResult.S_OK;
        }

        public int GetDefaultSubpictureLanguage(ref int pLanguage, ref DvdSubPictureLangExt pSubpictureExtension)
        {
            pLanguage = this.defaultLanguage;
            pSubpictureExtension = DvdSubPictureLangExt.NotSpecified;
            return HResult.S_OK;
        }

        // The stand-in reads no DVD text, so there is no text language and no string.
        public int GetDVDTextNumberOfLanguages(out int pulNumOfLangs)
        {
            pulNumOfLangs = 0;
            return HResult.S_OK;
        }

        public int GetDVDTextLanguageInfo(int ulLangIndex, out int pulNumOfStrings, out int pLangCode, out DvdTextCharSet pbCharacterSet)
        {
            pulNumOfStrings = 0;
            pLangCode = 0;
            pbCharacterSet = DvdTextCharSet.CharSet_Unicode;
            return HResult.E_INVALIDARG;
        }

        public int GetDVDTextStringAsNative(int ulLangIndex, int ulStringIndex, StringBuilder pbBuffer, int ulMaxBufferSize, out int pulActualSize, out DvdTextStringType pType)
        {
            pulActualSize = 0;
            pType = DvdTextStringType.DVD_General_Name;
            return HResult.E_INVALIDARG;
        }

        // No command is ever handed out, so no event names one.
        public int GetCmdFromEvent(IntPtr lParam1, out IDvdCmd pCmdObj)
        {
            pCmdObj = null;
            return HResult.S_OK;
        }

        #endregion
    }
}
