// Stand-in for the host platform's physics and hardware layer: LastOverload (Agilent.Physics).
namespace Agilent.Physics
{
    // The kind of the last overload reported: none until one is.
    public enum LastOverload
    {
        None,
        ADC,
        PreselCal,
        UsbPreamp,
    }
}
