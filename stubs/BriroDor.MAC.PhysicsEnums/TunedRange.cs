// Stand-in for the host platform's measurement engines and signal processing: TunedRange (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public class TunedRange
    {
        public static object Range1 { get; set; }
        public static object Range2 { get; set; }
        public static object Range3 { get; set; }
    }
}
