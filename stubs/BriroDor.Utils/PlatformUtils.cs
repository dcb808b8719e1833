// Stand-in for the host platform's services: PlatformUtils (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class PlatformUtils
    {
        public static bool GetWBExtendIfFlatness(double ifBandwidth, global::System.Collections.Hashtable platformDatabase) => default;
        public static bool IsHwAccelerationAvailable(global::System.Collections.Hashtable platformDatabase) => default;
        public static bool IsMEQHardwareCapabilityAvailable(global::System.Collections.Hashtable platformDatabase) => default;
        // Both read the platform database's entry of the same name; an absent entry is false.
        public static bool LOCanSweep(global::System.Collections.Hashtable platformDatabase) => platformDatabase?["LOCanSweep"] is bool b && b;
        public static bool SteppedBucketsAvailable(object platformDatabase) => (platformDatabase as global::System.Collections.Hashtable)?["SteppedBucketsAvailable"] is bool b && b;
    }
}
