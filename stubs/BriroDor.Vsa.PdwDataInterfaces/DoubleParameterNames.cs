// Stand-in for the host platform's VSA engine: DoubleParameterNames (BriroDor.Vsa.PdwDataInterfaces).
namespace BriroDor.Vsa.PdwDataInterfaces
{
    public class DoubleParameterNames
    {
    }
}
