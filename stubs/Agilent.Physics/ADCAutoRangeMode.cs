// Stand-in for the host platform's physics and hardware layer: ADCAutoRangeMode (Agilent.Physics).
namespace Agilent.Physics
{
    public class ADCAutoRangeMode
    {
    }
}
