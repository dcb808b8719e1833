// Stand-in for the host platform's VSA engine: ParameterStateFactory (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class ParameterStateFactory
    {
    }
}
