// Stand-in for the host platform's measurement engines and signal processing: AutoManual (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public class AutoManual
    {
        public static object Auto { get; set; }
        public static object MANUAL { get; set; }
        public static Agilent.Physics.GateRecoveryMode Manual { get; set; }
        public static object Off { get; set; }
        public static object manual { get; set; }
    }
}
