// Stand-in for the host platform's physics and hardware layer: NativeUnSignedInt8ListParameter (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class NativeUnSignedInt8ListParameter
    {
    }
}
