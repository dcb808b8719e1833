// Stand-in for the host platform's measurement engines and signal processing: SweepTimeAutoRule (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public class SweepTimeAutoRule
    {
        public static object Accuracy { get; set; }
        public static object Accy { get; set; }
        public static object Norm { get; set; }
        public static object Normal { get; set; }
        public static object FFT { get; set; }
    }
}
