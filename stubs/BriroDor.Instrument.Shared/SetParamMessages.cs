// Stand-in for the host platform's physics and hardware layer: SetParamMessages (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class SetParamMessages
    {
    }
}
