// Stand-in for the host platform's measurement engines and signal processing: MacEnumConverter (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MacEnumConverter
    {
        public static object ToMacEnum(object p0) { return default; }
        public static Agilent.Physics.LOMode ToPhysicsEnum(object p0) { return default; }
    }
}
