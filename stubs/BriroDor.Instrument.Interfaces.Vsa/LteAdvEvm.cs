// Stand-in for the host platform's physics and hardware layer: LteAdvEvm (BriroDor.Instrument.Interfaces.Vsa).
namespace BriroDor.Instrument.Interfaces.Vsa
{
    public class LteAdvEvm
    {
    }
}
