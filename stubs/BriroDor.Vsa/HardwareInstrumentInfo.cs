// Stand-in for the host platform's VSA engine: HardwareInstrumentInfo (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class HardwareInstrumentInfo
    {
    }
}
