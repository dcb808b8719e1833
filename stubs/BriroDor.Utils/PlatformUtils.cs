// Stand-in for the host platform's services: PlatformUtils (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class PlatformUtils
    {
        public static bool GetWBExtendIfFlatness(double a0, global::System.Collections.Hashtable a1) => default;
        public static bool IsHwAccelerationAvailable(global::System.Collections.Hashtable a0) => default;
        public static bool IsMEQHardwareCapabilityAvailable(global::System.Collections.Hashtable a0) => default;
        // Both read the platform database's entry of the same name; an absent entry is false.
        public static bool LOCanSweep(global::System.Collections.Hashtable a0) => a0?["LOCanSweep"] is bool b && b;
        public static bool SteppedBucketsAvailable(object a0) => (a0 as global::System.Collections.Hashtable)?["SteppedBucketsAvailable"] is bool b && b;
    }
}
