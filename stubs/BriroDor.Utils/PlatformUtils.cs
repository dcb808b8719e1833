// Stand-in for the host platform's services: PlatformUtils (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class PlatformUtils
    {
        public static bool GetWBExtendIfFlatness(double a0, global::System.Collections.Hashtable a1) => default;
        public static bool IsHwAccelerationAvailable(global::System.Collections.Hashtable a0) => default;
        public static bool IsMEQHardwareCapabilityAvailable(global::System.Collections.Hashtable a0) => default;
        public static bool LOCanSweep(global::System.Collections.Hashtable a0) => default;
        public static bool SteppedBucketsAvailable(object a0) => default;
    }
}
