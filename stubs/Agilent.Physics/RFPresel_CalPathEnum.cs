// Stand-in for the host platform's physics and hardware layer: RFPresel_CalPathEnum (Agilent.Physics).
namespace Agilent.Physics
{
    public class RFPresel_CalPathEnum
    {
    }
}
