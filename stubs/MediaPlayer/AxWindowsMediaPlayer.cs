// Stand-in for the media player's ActiveX control (AxWMPLib): a plain control that plays nothing
// but keeps the current media, play state, status, full screen and UI mode, and raises the
// player's mouse, key and position events.
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
    public class _WMPOCXEvents_MouseDownEvent
    {
        public short nButton;
        public short nShiftState;
        public int fX;
        public int fY;

        public _WMPOCXEvents_MouseDownEvent(short nButton, short nShiftState, int fX, int fY)
        {
            this.nButton = nButton;
            this.nShiftState = nShiftState;
            this.fX = fX;
            this.fY = fY;
        }
    }

    public class _WMPOCXEvents_MouseMoveEvent
    {
        public short nButton;
        public short nShiftState;
        public int fX;
        public int fY;

        public _WMPOCXEvents_MouseMoveEvent(short nButton, short nShiftState, int fX, int fY)
        {
            this.nButton = nButton;
            this.nShiftState = nShiftState;
            this.fX = fX;
            this.fY = fY;
        }
    }

    public class _WMPOCXEvents_MouseUpEvent
    {
        public short nButton;
        public short nShiftState;
        public int fX;
        public int fY;

        public _WMPOCXEvents_MouseUpEvent(short nButton, short nShiftState, int fX, int fY)
        {
            this.nButton = nButton;
            this.nShiftState = nShiftState;
            this.fX = fX;
            this.fY = fY;
        }
    }

    public class _WMPOCXEvents_KeyDownEvent
    {
        public short nKeyCode;
        public short nShiftState;

        public _WMPOCXEvents_KeyDownEvent(short nKeyCode, short nShiftState)
        {
            this.nKeyCode = nKeyCode;
            this.nShiftState = nShiftState;
        }
    }

    public class _WMPOCXEvents_PositionChangeEvent
    {
        public double oldPosition;
        public double newPosition;

        public _WMPOCXEvents_PositionChangeEvent(double oldPosition, double newPosition)
        {
            this.oldPosition = oldPosition;
            this.newPosition = newPosition;
        }
    }

    public delegate void _WMPOCXEvents_MouseDownEventHandler(object sender, _WMPOCXEvents_MouseDownEvent e);
    public delegate void _WMPOCXEvents_MouseMoveEventHandler(object sender, _WMPOCXEvents_MouseMoveEvent e);
    public delegate void _WMPOCXEvents_MouseUpEventHandler(object sender, _WMPOCXEvents_MouseUpEvent e);
    public delegate void _WMPOCXEvents_KeyDownEventHandler(object sender, _WMPOCXEvents_KeyDownEvent e);
    public delegate void _WMPOCXEvents_PositionChangeEventHandler(object sender, _WMPOCXEvents_PositionChangeEvent e);

    public class AxWindowsMediaPlayer : Control
    {
        private readonly PlayerControls controls;
        private readonly Dvd dvdControl = new Dvd();
        private readonly CdromCollection cdroms = new CdromCollection();
        private IWMPMedia media;

        public AxWindowsMediaPlayer()
        {
            this.controls = new PlayerControls(this);
            this.playState = WMPPlayState.wmppsUndefined;
            this.uiMode = "full";
        }

        public event _WMPOCXEvents_MouseDownEventHandler MouseDownEvent;
        public event _WMPOCXEvents_MouseMoveEventHandler MouseMoveEvent;
        public event _WMPOCXEvents_MouseUpEventHandler MouseUpEvent;
        public event _WMPOCXEvents_KeyDownEventHandler KeyDownEvent;
        public event _WMPOCXEvents_PositionChangeEventHandler PositionChange;

        public IWMPControls Ctlcontrols
        {
            get { return this.controls; }
        }

        public IWMPDVD dvd
        {
            get { return this.dvdControl; }
        }

        public IWMPCdromCollection cdromCollection
        {
            get { return this.cdroms; }
        }

        public WMPPlayState playState { get; private set; }

        public string uiMode { get; set; }

        public bool fullScreen { get; set; }

        /// <summary>
        /// "Playing", "Paused", "Stopped", or empty before any media.
        /// </summary>
        public string status
        {
            get
            {
                switch (this.playState)
                {
                    case WMPPlayState.wmppsPlaying:
                        return "Playing";
                    case WMPPlayState.wmppsPaused:
                        return "Paused";
                    case WMPPlayState.wmppsStopped:
                        return "Stopped";
                    default:
                        return "";
                }
            }
        }

        public IWMPMedia newMedia(string bstrURL)
        {
            return new Media(bstrURL);
        }

        /// <summary>
        /// Setting the media starts it from the beginning, as the player starts new media at once.
        /// </summary>
        public IWMPMedia currentMedia
        {
            get { return this.media; }
            set
            {
                this.media = value;
                this.controls.Position = 0;
                this.playState = value == null ? WMPPlayState.wmppsUndefined : WMPPlayState.wmppsPlaying;
            }
        }

        // Button and shift codes as the player gives them: 1 left, 2 right, 4 middle; 1 shift,
        // 2 control, 4 alt.
        private static short Button(MouseButtons buttons)
        {
            return (short)(((buttons & MouseButtons.Left) != 0 ? 1 : 0) | ((buttons & MouseButtons.Right) != 0 ? 2 : 0) | ((buttons & MouseButtons.Middle) != 0 ? 4 : 0));
        }

        private static short Shift(Keys modifiers)
        {
            return (short)(((modifiers & Keys.Shift) != 0 ? 1 : 0) | ((modifiers & Keys.Control) != 0 ? 2 : 0) | ((modifiers & Keys.Alt) != 0 ? 4 : 0));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.MouseDownEvent?.Invoke(this, new _WMPOCXEvents_MouseDownEvent(Button(e.Button), Shift(ModifierKeys), e.X, e.Y));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.MouseMoveEvent?.Invoke(this, new _WMPOCXEvents_MouseMoveEvent(Button(e.Button), Shift(ModifierKeys), e.X, e.Y));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.MouseUpEvent?.Invoke(this, new _WMPOCXEvents_MouseUpEvent(Button(e.Button), Shift(ModifierKeys), e.X, e.Y));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            this.KeyDownEvent?.Invoke(this, new _WMPOCXEvents_KeyDownEvent((short)e.KeyCode, Shift(e.Modifiers)));
        }

        // The player's transport controls: they change the play state of the current media.
        private class PlayerControls : IWMPControls
        {
            private readonly AxWindowsMediaPlayer player;
            public double Position;

            public PlayerControls(AxWindowsMediaPlayer player)
            {
                this.player = player;
            }

            public IWMPMedia currentItem
            {
                get { return this.player.media; }
            }

            public double currentPosition
            {
                get { return this.Position; }
                set
                {
                    double old = this.Position;
                    this.Position = value;
                    // Position never advances on its own here, as nothing plays, so only a set
                    // from code changes it; the real control moves currentPosition forward while
                    // media plays.
                    if (old != value)
                    {
                        this.player.PositionChange?.Invoke(this.player, new _WMPOCXEvents_PositionChangeEvent(old, value));
                    }
                }
            }

            public void play()
            {
                if (this.player.media != null)
                {
                    this.player.playState = WMPPlayState.wmppsPlaying;
                }
            }

            public void pause()
            {
                if (this.player.playState == WMPPlayState.wmppsPlaying)
                {
                    this.player.playState = WMPPlayState.wmppsPaused;
                }
            }

            public void stop()
            {
                if (this.player.media != null)
                {
                    this.player.playState = WMPPlayState.wmppsStopped;
                    this.Position = 0;
                }
            }
        }

        // The DVD menus: each call moves to the menu's domain.
        private class Dvd : IWMPDVD
        {
            public string domain { get; private set; } = "";

            /// <summary>
            /// The domain changes even with no DVD loaded; the real player reaches a menu only
            /// while a DVD plays.
            /// </summary>
            public void topMenu()
            {
                this.domain = "videoTitleSetMenu";
            }

            public void titleMenu()
            {
                this.domain = "videoManagerMenu";
            }
        }
    }
}
