// Stand-in for the host platform's VSA engine: IQ17681x (Agilent.Vsa.Steps.Interop).
namespace Agilent.Vsa.Steps.Interop
{
    public class IQ17681x
    {
    }
}
