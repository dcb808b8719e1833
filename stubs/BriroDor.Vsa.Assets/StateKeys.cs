// Stand-in for the host platform's VSA engine: StateKeys (BriroDor.Vsa.Assets).
namespace BriroDor.Vsa.Assets
{
    public class StateKeys
    {
    }
}
