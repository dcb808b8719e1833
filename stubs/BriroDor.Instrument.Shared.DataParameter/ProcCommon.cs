// Stand-in for the host platform's physics and hardware layer: ProcCommon (BriroDor.Instrument.Shared.DataParameter).
namespace BriroDor.Instrument.Shared.DataParameter
{
    public class ProcCommon
    {
    }
}
