// Stand-in for the host platform's data model: Nfa50GHzInstNFDatabase (BriroDor.Types).
namespace BriroDor.Types
{
    public class Nfa50GHzInstNFDatabase
    {
    }
}
