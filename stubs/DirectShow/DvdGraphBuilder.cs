// Stand-in for DirectShow's DVD graph builder, its filter graph and video renderer: one navigator,
// one graph (media control, events, frame stepping) and one video window that draws nothing but
// keeps its state.
using System;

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

        public DvdFilterGraph(DvdNavigator navigator)
        {
            this.navigator = navigator;
        }

        public int Run()
        {
            this.navigator.Run();
            this.state = GraphState.Running;
            return HResult.S_OK;
        }

        public int Pause()
        {
            this.navigator.Pause();
            this.state = GraphState.Paused;
            return HResult.S_OK;
        }

        public int Stop()
        {
            this.navigator.Stop();
            this.state = GraphState.Stopped;
            return HResult.S_OK;
        }

        // No event is ever queued: E_ABORT is what a wait that ran out gives.
        public int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout)
        {
            lEventCode = 0;
            lParam1 = IntPtr.Zero;
            lParam2 = IntPtr.Zero;
            return HResult.E_ABORT;
        }

        public int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2)
        {
            return HResult.S_OK;
        }

        // Accepted; with no events there is nothing to notify.
        public int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData)
        {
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

    // Only the full-screen mode is kept; the window's other settings are accepted, as nothing
    // is drawn.
    internal class DvdVideoWindow : IVideoWindow
    {
        private OABool fullScreen = OABool.False;

        public int put_WindowStyle(WindowStyle windowStyle)
        {
            return HResult.S_OK;
        }

        public int put_Visible(OABool visible)
        {
            return HResult.S_OK;
        }

        public int put_Owner(IntPtr owner)
        {
            return HResult.S_OK;
        }

        public int put_MessageDrain(IntPtr drain)
        {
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
            return HResult.S_OK;
        }
    }
}
