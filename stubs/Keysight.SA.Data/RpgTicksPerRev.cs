// Stand-in for the host platform's data model: RpgTicksPerRev (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RpgTicksPerRev
    {
        public static int kLowResolution10 { get; set; }
        public static int kRegularResolution4 { get; set; }
        public static int kVaryingResolution12 { get; set; }
    }
}
