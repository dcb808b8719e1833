// Stand-in for the host platform's measurement engines and signal processing: AdcDither (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public class AdcDither
    {
        public static object ADCDitherOff { get; set; }
        public static object ADCDitherOn { get; set; }
        public static bool AdcDitherOn { get; set; }
        public static bool Auto { get; set; }
        public static object Disable { get; set; }
        public static object Disabled { get; set; }
        public static object Enable { get; set; }
        public static bool Enabled { get; set; }
        public static object Manual { get; set; }
        public static object Minimize { get; set; }
        public static object OFF { get; set; }
        public static object ON { get; set; }
        public static object Off { get; set; }
        public static object On { get; set; }
        public static object ditherOff { get; set; }
        public static object ditherOn { get; set; }
        public static object off { get; set; }
        public static object on { get; set; }
        public static object SET { get; set; }
    }
}
