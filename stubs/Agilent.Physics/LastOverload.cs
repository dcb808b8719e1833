// Stand-in for the host platform's physics and hardware layer: LastOverload (Agilent.Physics).
namespace Agilent.Physics
{
    public class LastOverload
    {
        public bool Equals(Agilent.Physics.LastOverload p0) { return default; }
        public static Agilent.Physics.LastOverload ADC { get; set; }
        public static Agilent.Physics.LastOverload PreselCal { get; set; }
        public static Agilent.Physics.LastOverload UsbPreamp { get; set; }
    }
}
