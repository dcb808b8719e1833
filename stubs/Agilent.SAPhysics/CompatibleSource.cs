// Stand-in for the host platform's physics and hardware layer: CompatibleSource (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class CompatibleSource
    {
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string SerialNumber { get; set; }
        public string VisaAddress { get; set; }
        public global::BriroDor.Types.VisaInterfaceType[] VisaInterfaceTypes { get; set; }
    }
}
