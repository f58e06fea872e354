// Stand-in for DirectShowLib's filter graph interfaces, enums and DsError: the members that the
// program calls on the graph, its media control and events, the video window and frame stepping.
using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    // The HRESULTs that the stand-in gives back.
    internal static class HResult
    {
        public const int S_OK = 0;
        public const int E_ABORT = unchecked((int)0x80004004);
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
        public const int E_UNEXPECTED = unchecked((int)0x8000FFFF);
        public const int E_INVALIDARG = unchecked((int)0x80070057);
        public const int VFW_E_WRONG_STATE = unchecked((int)0x80040227);
        public const int VFW_E_DVD_INVALIDDOMAIN = unchecked((int)0x80040281);
        public const int VFW_E_DVD_NO_VIDEO_TS = unchecked((int)0x8004028F);

        public static string Text(int hr)
        {
            switch (hr)
            {
                case E_ABORT: return "No event is waiting.";
                case E_NOINTERFACE: return "No such interface.";
                case E_UNEXPECTED: return "No DVD directory is set.";
                case E_INVALIDARG: return "No such title, chapter or button.";
                case VFW_E_WRONG_STATE: return "The graph is not in the state the operation needs.";
                case VFW_E_DVD_INVALIDDOMAIN: return "The operation is not allowed in the current domain.";
                case VFW_E_DVD_NO_VIDEO_TS: return "The DVD directory holds no VIDEO_TS.IFO.";
                default: return "DirectShow error.";
            }
        }
    }

    public static class DsError
    {
        // Throws for a failure HRESULT (negative); success codes pass.
        public static void ThrowExceptionForHR(int hr)
        {
            if (hr < 0)
            {
                // The message here comes from the fixed table in HResult, with the code in hex;
                // DirectShowLib instead looks up DirectShow's own error text and, when there is
                // none, leaves the exception to Marshal.ThrowExceptionForHR.
                throw new COMException(HResult.Text(hr) + " (0x" + hr.ToString("X8") + ")", hr);
            }
        }
    }

    public enum EventCode
    {
        DvdDomainChange = 0x0101,
        DvdTitleChange = 0x0102,
        DvdChapterStart = 0x0103,
        DvdAudioStreamChange = 0x0104,
        DvdSubPicictureStreamChange = 0x0105,
        DvdAngleChange = 0x0106,
        DvdButtonChange = 0x0107,
        DvdValidUopsChange = 0x0108,
        DvdStillOn = 0x0109,
        DvdStillOff = 0x010A,
        DvdNoFpPgc = 0x010F,
        DvdCmdStart = 0x0116,
        DvdCmdEnd = 0x0117,
        DvdDiscEjected = 0x0118,
        DvdDiscInserted = 0x0119,
        DvdCurrentHmsfTime = 0x011A
    }

    public enum OABool
    {
        False = 0,
        True = -1
    }

    [Flags]
    public enum WindowStyle
    {
        ClipChildren = 0x02000000,
        ClipSiblings = 0x04000000,
        Child = 0x40000000
    }

    /// <summary>
    /// Empty in this stub; DirectShowLib's IGraphBuilder carries the filter graph's methods.
    /// </summary>
    [Guid("b0d8fab2-d6c6-44ae-aa13-a95769ba3094")]
    public interface IGraphBuilder
    {
    }

    [Guid("c3bf5990-91a9-4b73-84f4-1353756e60b7")]
    public interface IMediaControl
    {
        int Run();
        int Pause();
        int Stop();
    }

    [Guid("f68cc0f3-c62a-4ad7-8baa-a12f89161919")]
    public interface IMediaEventEx
    {
        int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout);
        int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2);
        int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData);
    }

    [Guid("e5b3b9e9-ca03-46db-adac-701d2fcb4259")]
    public interface IVideoWindow
    {
        int put_WindowStyle(WindowStyle windowStyle);
        int put_Visible(OABool visible);
        int put_Owner(IntPtr owner);
        int put_MessageDrain(IntPtr drain);
        int get_FullScreenMode(out OABool fullScreenMode);
        int put_FullScreenMode(OABool fullScreenMode);
        int SetWindowPosition(int left, int top, int width, int height);
    }

    [Guid("dfafbaee-7d68-489d-9e10-e556604d3ff6")]
    public interface IVideoFrameStep
    {
        int Step(int dwFrames, object pStepObject);
        int CanStep(int bMultiple, object pStepObject);
    }
}
