// Stand-in for the host platform's physics and hardware layer: ADCDitherMode (Agilent.Physics).
namespace Agilent.Physics
{
    public class ADCDitherMode
    {
    }
}
