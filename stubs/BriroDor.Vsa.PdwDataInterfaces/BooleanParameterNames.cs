// Stand-in for the host platform's VSA engine: BooleanParameterNames (BriroDor.Vsa.PdwDataInterfaces).
namespace BriroDor.Vsa.PdwDataInterfaces
{
    public class BooleanParameterNames
    {
    }
}
