// Stand-in for the BDInfo library's BDInfoSettings: the scan options that the program reads.
namespace BDInfo
{
    public static class BDInfoSettings
    {
        // Show the interleaved (SSIF) size of a 3D clip instead of its M2TS size when it has one.
        public static bool EnableSSIF = true;
    }
}
