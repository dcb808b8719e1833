// Stand-in for the host platform's measurement engines and signal processing: PreFilterEnable (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public class PreFilterEnable
    {
        public static object Auto { get; set; }
        public static object AutoBySetting { get; set; }
        public static object DISABLED { get; set; }
        public static object Disable { get; set; }
        public static object Enable { get; set; }
        public static object FilterBypass { get; set; }
        public static object Force { get; set; }
        public static object Invalid { get; set; }
        public static object Normal { get; set; }
        public static object OFF { get; set; }
        public static object ON { get; set; }
        public static BriroDor.MAC.PhysicsEnums.PreFilterEnable Off { get; set; }
        public static object OffBypass { get; set; }
        public static object PreFilterDisable { get; set; }
        public static object Unspecified { get; set; }
        public static object autoOff { get; set; }
        public static object modeDisable { get; set; }
        public static object modes_gtoe_AutoSelect { get; set; }
        public static BriroDor.MAC.PhysicsEnums.PreFilterEnable On { get; set; }
        public static BriroDor.MAC.PhysicsEnums.PreFilterEnable userControlled { get; set; }
    }
}
