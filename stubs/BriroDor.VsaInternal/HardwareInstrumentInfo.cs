// Stand-in for the host platform's VSA engine: HardwareInstrumentInfo (BriroDor.VsaInternal).
namespace BriroDor.VsaInternal
{
    public class HardwareInstrumentInfo
    {
    }
}
