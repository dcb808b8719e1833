// Stand-in for the host platform's physics and hardware layer: CompatibleSource (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class CompatibleSource
    {
        public object Manufacturer { get; set; }
        public object Model { get; set; }
        public int SerialNumber { get; set; }
        public object VisaAddress { get; set; }
        public object[] VisaInterfaceTypes { get; set; }
    }
}
