// Stand-in for the host platform's physics and hardware layer: BebopCalcEngineLteTdd (Agilent.Physics).
namespace Agilent.Physics
{
    public class BebopCalcEngineLteTdd
    {
    }
}
