// Stand-in for DirectShow's DVD graph builder, its filter graph and video renderer: one navigator,
// one graph (media control, DVD events, frame stepping) and one video window that draws no video
// but hands its keys and mouse to the program's window.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DirectShowLib.Dvd
{
    public class DvdGraphBuilder : IDvdGraphBuilder
    {
        private readonly DvdNavigator navigator = new DvdNavigator();
        private readonly DvdFilterGraph graph;
        private readonly DvdVideoWindow window = new DvdVideoWindow();

        public DvdGraphBuilder()
        {
            this.graph = new DvdFilterGraph(this.navigator);
        }

        public int GetFiltergraph(out IGraphBuilder ppGB)
        {
            ppGB = this.graph;
            return HResult.S_OK;
        }

        public int GetDvdInterface(Guid riid, out object ppvIF)
        {
            if (riid == typeof(IDvdInfo2).GUID || riid == typeof(IDvdControl2).GUID)
            {
                ppvIF = this.navigator;
            }
            else if (riid == typeof(IVideoWindow).GUID)
            {
                ppvIF = this.window;
            }
            else
            {
                ppvIF = null;
                return HResult.E_NOINTERFACE;
            }
            return HResult.S_OK;
        }

        // With no path the disc is named later by IDvdControl2.SetDVDDirectory.
        public int RenderDvdVideoVolume(string lpcwszPathName, int dwFlags, out AMDvdRenderStatus pStatus)
        {
            pStatus = new AMDvdRenderStatus();
            pStatus.bDvdVolUnknown = lpcwszPathName == null;
            return lpcwszPathName == null ? HResult.S_OK : this.navigator.SetDVDDirectory(lpcwszPathName);
        }
    }

    internal class DvdFilterGraph : IGraphBuilder, IMediaControl, IMediaEventEx, IVideoFrameStep
    {
        private enum GraphState
        {
            Stopped,
            Paused,
            Running
        }

        private readonly DvdNavigator navigator;
        private GraphState state = GraphState.Stopped;

        // The events not yet taken by GetEvent, and the window that each queued event notifies.
        private readonly Queue<(EventCode Code, int P1, int P2)> events = new Queue<(EventCode Code, int P1, int P2)>();
        private IntPtr notifyWindow;
        private int notifyMessage;
        private IntPtr notifyData;

        // The current time is sent about once a second while the graph runs; the timer ticks in
        // the message loop of the thread that runs the graph.
        private readonly Timer secondTimer = new Timer { Interval = 1000 };

        public DvdFilterGraph(DvdNavigator navigator)
        {
            this.navigator = navigator;
            this.navigator.Changed += this.Queue;
            this.secondTimer.Tick += (sender, e) => this.QueueTime();
        }

        public int Run()
        {
            this.navigator.Run();
            this.state = GraphState.Running;
            this.secondTimer.Start();
            return HResult.S_OK;
        }

        public int Pause()
        {
            this.secondTimer.Stop();
            this.navigator.Pause();
            this.state = GraphState.Paused;
            return HResult.S_OK;
        }

        public int Stop()
        {
            this.secondTimer.Stop();
            this.navigator.Stop();
            this.state = GraphState.Stopped;
            return HResult.S_OK;
        }

        // The time code goes in p1 as hours, minutes, seconds and frames from the low byte up.
        private void QueueTime()
        {
            if (!this.navigator.HmsfTimeEvents)
            {
                return;
            }
            DvdPlaybackLocation2 location;
            this.navigator.GetCurrentLocation(out location);
            DvdHMSFTimeCode time = location.TimeCode;
            this.Queue(EventCode.DvdCurrentHmsfTime, time.bHours | time.bMinutes << 8 | time.bSeconds << 16 | time.bFrames << 24, 0);
        }

        private void Queue(EventCode code, int p1, int p2)
        {
            this.events.Enqueue((code, p1, p2));
            this.Notify();
        }

        // As PostMessage would: the message waits in the window's own message loop, which then
        // hands it to the window's WndProc, unless the window was taken back meanwhile.
        private void Notify()
        {
            IntPtr hwnd = this.notifyWindow;
            Control window = hwnd == IntPtr.Zero ? null : Control.FromHandle(hwnd);
            if (window == null || window.IsDisposed)
            {
                return;
            }
            Message message = Message.Create(hwnd, this.notifyMessage, IntPtr.Zero, this.notifyData);
            window.BeginInvoke(new Action(() =>
            {
                if (this.notifyWindow == hwnd && !window.IsDisposed)
                {
                    CallWindow(window, "WndProc", message);
                }
            }));
        }

        // Calls a protected member of the window, which Windows reaches for the renderer.
        internal static void CallWindow(Control window, string member, object argument)
        {
            typeof(Control).GetMethod(member, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { argument });
        }

        // Hands the queued events out in order; then E_ABORT, what a wait that ran out gives. No
        // event comes while the caller waits, so the timeout is not waited out.
        public int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout)
        {
            if (this.events.Count == 0)
            {
                lEventCode = 0;
                lParam1 = IntPtr.Zero;
                lParam2 = IntPtr.Zero;
                return HResult.E_ABORT;
            }
            (EventCode Code, int P1, int P2) next = this.events.Dequeue();
            lEventCode = next.Code;
            lParam1 = new IntPtr(next.P1);
            lParam2 = new IntPtr(next.P2);
            return HResult.S_OK;
        }

        public int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2)
        {
            return HResult.S_OK;
        }

        // A window of zero stops the notifying.
        public int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData)
        {
            this.notifyWindow = hwnd;
            this.notifyMessage = lMsg;
            this.notifyData = lInstanceData;
            return HResult.S_OK;
        }

        public int CanStep(int bMultiple, object pStepObject)
        {
            return HResult.S_OK;
        }

        // Frames are stepped only in a paused graph.
        public int Step(int dwFrames, object pStepObject)
        {
            if (this.state != GraphState.Paused)
            {
                return HResult.VFW_E_WRONG_STATE;
            }
            this.navigator.Step(dwFrames);
            return HResult.S_OK;
        }
    }

    // The renderer's window: a child of its owner where SetWindowPosition puts it, black, as no
    // video is drawn. It takes every key, and hands its key and mouse events to the message
    // drain, the mouse relative to the video, as the renderer's window does; the drain's own
    // focus and capture stay as they are. Only the full-screen mode is kept, not shown.
    internal class DvdVideoWindow : IVideoWindow
    {
        private class Surface : Control
        {
            public Control Drain;

            public Surface()
            {
                this.BackColor = Color.Black;
                this.KeyDown += (sender, e) => this.Hand("OnKeyDown", e);
                this.MouseDown += (sender, e) => this.Hand("OnMouseDown", e);
                this.MouseMove += (sender, e) => this.Hand("OnMouseMove", e);
                this.MouseUp += (sender, e) => this.Hand("OnMouseUp", e);
            }

            protected override bool IsInputKey(Keys keyData)
            {
                return true;
            }

            private void Hand(string handler, EventArgs e)
            {
                if (this.Drain != null && !this.Drain.IsDisposed)
                {
                    DvdFilterGraph.CallWindow(this.Drain, handler, e);
                }
            }
        }

        private Surface surface;
        private OABool fullScreen = OABool.False;

        public int put_WindowStyle(WindowStyle windowStyle)
        {
            return HResult.S_OK;
        }

        public int put_Visible(OABool visible)
        {
            if (this.surface != null)
            {
                this.surface.Visible = visible == OABool.True;
            }
            return HResult.S_OK;
        }

        public int put_Owner(IntPtr owner)
        {
            if (this.surface == null)
            {
                this.surface = new Surface();
            }
            this.surface.Parent = owner == IntPtr.Zero ? null : Control.FromHandle(owner);
            this.surface.BringToFront();
            return HResult.S_OK;
        }

        public int put_MessageDrain(IntPtr drain)
        {
            if (this.surface != null)
            {
                this.surface.Drain = drain == IntPtr.Zero ? null : Control.FromHandle(drain);
            }
            return HResult.S_OK;
        }

        public int get_FullScreenMode(out OABool fullScreenMode)
        {
            fullScreenMode = this.fullScreen;
            return HResult.S_OK;
        }

        public int put_FullScreenMode(OABool fullScreenMode)
        {
            this.fullScreen = fullScreenMode;
            return HResult.S_OK;
        }

        public int SetWindowPosition(int left, int top, int width, int height)
        {
            if (this.surface != null)
            {
                this.surface.Bounds = new Rectangle(left, top, width, height);
            }
            return HResult.S_OK;
        }
    }
}
