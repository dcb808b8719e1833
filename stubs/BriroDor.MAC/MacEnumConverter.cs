// Stand-in for the host platform's measurement engines and signal processing: MacEnumConverter (BriroDor.MAC).
// The engines and the physics layer share one LO mode enumeration here, so a conversion keeps the value.
namespace BriroDor.MAC
{
    public static class MacEnumConverter
    {
        public static Agilent.Physics.LOMode ToMacEnum(this Agilent.Physics.LOMode mode) => mode;
        public static Agilent.Physics.LOMode ToPhysicsEnum(this Agilent.Physics.LOMode mode) => mode;
        public static Agilent.Physics.LOMode ToMacEnum(object mode) => (Agilent.Physics.LOMode)mode;
        public static Agilent.Physics.LOMode ToPhysicsEnum(object mode) => (Agilent.Physics.LOMode)mode;
    }
}
