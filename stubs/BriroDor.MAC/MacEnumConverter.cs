// Stand-in for the host platform's measurement engines and signal processing: MacEnumConverter (BriroDor.MAC).
// The engines' LO mode enumeration lists the physics layer's modes under the same names, so a conversion goes by name.
namespace BriroDor.MAC
{
    public static class MacEnumConverter
    {
        public static global::BriroDor.MAC.PhysicsEnums.LOMode ToMacEnum(this Agilent.Physics.LOMode mode) =>
            System.Enum.TryParse(mode.ToString(), out global::BriroDor.MAC.PhysicsEnums.LOMode m) ? m : (global::BriroDor.MAC.PhysicsEnums.LOMode)(int)mode;
        public static Agilent.Physics.LOMode ToPhysicsEnum(this global::BriroDor.MAC.PhysicsEnums.LOMode mode) =>
            System.Enum.TryParse(mode.ToString(), out Agilent.Physics.LOMode m) ? m : (Agilent.Physics.LOMode)(int)mode;
        public static global::BriroDor.MAC.PhysicsEnums.LOMode ToMacEnum(object mode) =>
            mode is Agilent.Physics.LOMode p ? p.ToMacEnum() : (global::BriroDor.MAC.PhysicsEnums.LOMode)System.Convert.ToInt32(mode);
        public static Agilent.Physics.LOMode ToPhysicsEnum(object mode) =>
            mode is global::BriroDor.MAC.PhysicsEnums.LOMode m ? m.ToPhysicsEnum() : (Agilent.Physics.LOMode)System.Convert.ToInt32(mode);
    }
}
