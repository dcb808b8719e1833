// Stand-in for the host platform's VSA engine: StateKeys (BriroDor.Vsa.Interfaces).
namespace BriroDor.Vsa.Interfaces
{
    public class StateKeys
    {
    }
}
