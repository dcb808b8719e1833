// Stand-in for the host platform's VSA engine: WLANSemInterface (Agilent.Vsa.Measurement.Interop).
namespace Agilent.Vsa.Measurement.Interop
{
    public class WLANSemInterface
    {
    }
}
