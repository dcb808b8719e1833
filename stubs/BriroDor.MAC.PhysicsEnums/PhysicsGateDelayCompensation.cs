// Stand-in for the host platform's measurement engines and signal processing: PhysicsGateDelayCompensation (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public class PhysicsGateDelayCompensation
    {
        public static object Auto { get; set; }
        public static object Center { get; set; }
        public static object DataLength { get; set; }
        public static object Edge { get; set; }
        public static object FullCompensation { get; set; }
        public static object LcF1 { get; set; }
        public static object Manual { get; set; }
        public static object Off { get; set; }
        public static object On { get; set; }
        public static object PartialCompensation { get; set; }
        public static object PreampOnly { get; set; }
        public static object disabled { get; set; }
        public static double linearDelay { get; set; }
        public static double rfFrontEndDelay { get; set; }
    }
}
