// Stand-in for the host platform's data model: PreselAlgo (BriroDor.Types).
namespace BriroDor.Types
{
    public class PreselAlgo
    {
    }
}
